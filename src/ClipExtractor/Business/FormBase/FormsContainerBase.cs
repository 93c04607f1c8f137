using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ClipExtractor.Business.FormBase
{
    /// <summary>
    /// A window that keeps its screens by key and shows one of them at a time.
    /// </summary>
    public class FormsContainerBase : Form
    {
        private Dictionary<string, Control> screens = new Dictionary<string, Control>();

        /// <summary>
        /// Shows the control and keeps it under the key; a screen kept there before is taken out of
        /// the window but not disposed, so that handlers still pointing at it stay harmless.
        /// </summary>
        public void Add(string key, Control control)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string, Control>(Add), key, control);
                return;
            }
            Control kept;
            if (screens.TryGetValue(key, out kept) && kept != control)
            {
                Controls.Remove(kept);
            }
            screens[key] = control;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            Pop(key);
        }

        /// <summary>
        /// Shows again the screen kept under the key; the others are hidden, not disposed.
        /// </summary>
        public void Pop(string key)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(Pop), key);
                return;
            }
            foreach (Control screen in screens.Values)
            {
                screen.Visible = screen == screens[key];
            }
        }
    }
}
