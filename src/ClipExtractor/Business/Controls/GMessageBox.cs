using System.Configuration;
using System.Windows.Forms;

namespace ClipExtractor.Business.Controls
{
    /// <summary>
    /// The program's message boxes, titled with the program's name; each is shown on the thread
    /// that asks for it.
    /// </summary>
    public static class GMessageBox
    {
        public enum Result
        {
            Yes,
            No
        }

        public static void ShowExclamation(string message)
        {
            Show(message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static void ShowInfo(string message)
        {
            Show(message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static Result ShowQuestion(string message)
        {
            return Show(message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ? Result.Yes : Result.No;
        }

        private static DialogResult Show(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(message, ConfigurationManager.AppSettings["appName"], buttons, icon);
        }
    }
}
