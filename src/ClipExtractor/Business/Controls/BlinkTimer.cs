using System.Drawing;
using System.Windows.Forms;

namespace ClipExtractor.Business.Controls
{
    /// <summary>
    /// A timer that blinks a control's text colour: it keeps the control, its own colour and the
    /// count of blinks.
    /// </summary>
    public class BlinkTimer : Timer
    {
        public BlinkTimer(Control control)
        {
            Control = control;
            OwnColor = control.ForeColor;
            BlinkColor = Color.Red;
            BlinkCountMax = 10;
        }

        public Control Control { get; private set; }

        public Color OwnColor { get; private set; }

        public Color BlinkColor { get; set; }

        public int BlinkCount { get; set; }

        public int BlinkCountMax { get; set; }
    }
}
