// Stand-in: the maker's licence service can't be had here. No copy is ever activated, and the
// registration window refuses every code.
using System;
using System.Windows.Forms;

namespace Registration.Managers
{
    public static class RegistrationManager
    {
        /// <summary>
        /// Whether this copy of the project is activated: never, here.
        /// </summary>
        public static bool VerifyActivateState(string projectName, bool silent)
        {
            return false;
        }

        /// <summary>
        /// Shows a window to enter an activation code; every code is refused with a message.
        /// </summary>
        public static void ShowRegistrationWindow(string projectName)
        {
            using (Form window = new Form())
            {
                window.Text = "Enter code - " + projectName;
                window.ClientSize = new System.Drawing.Size(300, 90);
                TextBox code = new TextBox();
                code.SetBounds(10, 10, 280, 20);
                Label message = new Label();
                message.SetBounds(10, 36, 280, 18);
                Button activate = new Button();
                activate.SetBounds(215, 60, 75, 23);
                activate.Text = "Activate";
                activate.Click += delegate { message.Text = "The code is not valid."; };
                window.Controls.AddRange(new Control[] { code, message, activate });
                window.ShowDialog();
            }
        }
    }
}
