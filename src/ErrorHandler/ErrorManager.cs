using System;
using ClipExtractor.Business.Controls;

namespace ErrorHandler
{
    /// <summary>
    /// Shows the program's errors to the user; after a critical one it asks the program to exit.
    /// </summary>
    public class ErrorManager
    {
        private static ErrorManager current = new ErrorManager();

        public static ErrorManager Current
        {
            get { return current; }
        }

        public event EventHandler ExitApplicationHandler;

        /// <summary>
        /// The details (usually a stack trace) go to the console; the message goes to the user.
        /// </summary>
        public void HandleError(string details, string message, bool critical)
        {
            Console.Error.WriteLine(message + Environment.NewLine + details);
            GMessageBox.ShowExclamation(message);
            if (critical && ExitApplicationHandler != null)
                ExitApplicationHandler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// An exception that the program reports without closing.
    /// </summary>
    public class NonCriticalException : Exception
    {
        public NonCriticalException(string message)
            : base(message)
        {
        }
    }
}
