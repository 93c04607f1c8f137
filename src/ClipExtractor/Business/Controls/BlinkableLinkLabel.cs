using System.Windows.Forms;

namespace ClipExtractor.Business.Controls
{
    /// <summary>
    /// A link label that CommonForm.Blink may blink; CommonForm moves it onto its background.
    /// </summary>
    public class BlinkableLinkLabel : LinkLabel
    {
    }
}
