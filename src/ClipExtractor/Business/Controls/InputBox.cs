using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClipExtractor.Business.Controls.InputBox
{
    public delegate void InputBoxValidatingHandler(object sender, InputBoxValidatingArgs e);

    public class InputBoxValidatingArgs : EventArgs
    {
        public string Text { get; set; }

        public bool Cancel { get; set; }

        public string Message { get; set; }
    }

    public class InputBoxResult
    {
        public bool OK { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// Asks the user for one line of text. A validation that cancels shows its message in the
    /// dialog and keeps it open.
    /// </summary>
    public class InputBox : Form
    {
        private Label labelPrompt = new Label();
        private TextBox textBoxText = new TextBox();
        private Label labelMessage = new Label();
        private Button buttonOk = new Button();
        private Button buttonCancel = new Button();
        private InputBoxValidatingHandler validating;

        private InputBox(string prompt, string title, string defaultText, InputBoxValidatingHandler validating)
        {
            this.validating = validating;
            this.Text = title;
            this.ClientSize = new Size(300, 110);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.labelPrompt.SetBounds(10, 10, 280, 18);
            this.labelPrompt.Text = prompt;
            this.textBoxText.SetBounds(10, 30, 280, 20);
            this.textBoxText.Text = defaultText;
            this.labelMessage.SetBounds(10, 54, 280, 18);
            this.labelMessage.ForeColor = Color.Red;
            this.buttonOk.SetBounds(134, 78, 75, 23);
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new EventHandler(OkClickHandler);
            this.buttonCancel.SetBounds(215, 78, 75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = buttonOk;
            this.CancelButton = buttonCancel;
            this.Controls.AddRange(new Control[] { labelPrompt, textBoxText, labelMessage, buttonOk, buttonCancel });
        }

        private void OkClickHandler(object sender, EventArgs e)
        {
            InputBoxValidatingArgs args = new InputBoxValidatingArgs();
            args.Text = textBoxText.Text;
            if (validating != null)
                validating(this, args);
            if (args.Cancel)
            {
                labelMessage.Text = args.Message;
                return;
            }
            DialogResult = DialogResult.OK;
        }

        public static InputBoxResult Show(string prompt, string title, string defaultText, InputBoxValidatingHandler validating)
        {
            using (InputBox box = new InputBox(prompt, title, defaultText, validating))
            {
                InputBoxResult result = new InputBoxResult();
                result.OK = box.ShowDialog() == DialogResult.OK;
                result.Text = box.textBoxText.Text;
                return result;
            }
        }
    }
}
