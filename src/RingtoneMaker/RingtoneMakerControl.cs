/*
 * Lets a user load a clip, choose a start and a length in whole seconds, and cut that part into an
 * MP3 beside the clip. Setting SourceFileName is the step that enables making. It reads the clip's
 * duration through FFmpeg and then sizes both number boxes from it. MakeClickHandler then builds
 * the ffmpeg cut arguments from the two boxes and waits for ffmpeg on the calling thread, so the
 * control does not respond until the cut ends.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ClipExtractor.Business.Multimedia;
using ClipExtractor.Shared.Utilities;

namespace RingtoneMaker
{
    /// <summary>
    /// Cuts a part of a clip into an MP3 ringtone beside it (name-ringtone.mp3). The part's length
    /// is held to the limit given (seconds; 0 for none).
    /// </summary>
    public class RingtoneMakerControl : UserControl
    {
        /// <summary>
        /// Any value of 0 or less means no limit, because each check below tests only for greater
        /// than zero.
        /// </summary>
        private int maxRingtoneLength;
        private string sourceFileName;
        private Button buttonOpen = new Button();
        private Label labelSource = new Label();
        private Label labelStart = new Label();
        private NumericUpDown numericStart = new NumericUpDown();
        private Label labelLength = new Label();
        private NumericUpDown numericLength = new NumericUpDown();
        private Button buttonMake = new Button();
        private Label labelResult = new Label();

        public RingtoneMakerControl(int maxRingtoneLength)
        {
            this.maxRingtoneLength = maxRingtoneLength;
            this.Size = new Size(300, 466);
            this.BackColor = Color.FromArgb(0, 0, 64);
            this.ForeColor = Color.White;
            this.buttonOpen.SetBounds(10, 10, 100, 23);
            this.buttonOpen.Text = "Open...";
            this.buttonOpen.BackColor = SystemColors.Control;
            this.buttonOpen.ForeColor = SystemColors.ControlText;
            this.buttonOpen.Click += new EventHandler(OpenClickHandler);
            this.labelSource.SetBounds(10, 40, 280, 40);
            this.labelStart.SetBounds(10, 90, 150, 20);
            this.labelStart.Text = "Start (seconds):";
            this.numericStart.SetBounds(170, 88, 80, 20);
            this.labelLength.SetBounds(10, 120, 150, 20);
            this.labelLength.Text = maxRingtoneLength > 0 ? "Length (max " + maxRingtoneLength + " s):" : "Length (seconds):";
            this.numericLength.SetBounds(170, 118, 80, 20);
            // Length starts at 1 or more, so a cut is never empty. Its upper bound keeps the
            // NumericUpDown default until a clip is loaded.
            this.numericLength.Minimum = 1;
            this.buttonMake.SetBounds(10, 155, 120, 23);
            this.buttonMake.Text = "Make ringtone";
            this.buttonMake.BackColor = SystemColors.Control;
            this.buttonMake.ForeColor = SystemColors.ControlText;
            // The button stays disabled until SourceFileName is set, because MakeClickHandler uses
            // sourceFileName without checking it for null.
            this.buttonMake.Enabled = false;
            this.buttonMake.Click += new EventHandler(MakeClickHandler);
            this.labelResult.SetBounds(10, 190, 280, 60);
            this.Controls.AddRange(new Control[] { buttonOpen, labelSource, labelStart, numericStart, labelLength, numericLength, buttonMake, labelResult });
        }

        /// <summary>
        /// Loads the clip; throws for a file whose length can't be read.
        /// </summary>
        public string SourceFileName
        {
            get { return sourceFileName; }
            set
            {
                // The duration is read before any field changes. If GetDuration throws, the clip
                // that was loaded before stays loaded and the boxes stay as they were.
                double duration = FFmpeg.GetDuration(value);
                sourceFileName = value;
                // Backslashes are turned into slashes, so the name is cut at either kind of
                // separator.
                labelSource.Text = Path.GetFileName(value.Replace('\\', '/'));
                // Start cannot pass the last whole second: a 20.6 s clip allows a start of up to
                // 20.
                numericStart.Maximum = (decimal)Math.Floor(duration);
                // With a limit, the limit alone bounds the length, even above the clip's duration;
                // a 20 s clip under a 30 s limit allows 30. Without a limit, 20.6 s rounds up to
                // 21.
                numericLength.Maximum = maxRingtoneLength > 0 ? maxRingtoneLength : (decimal)Math.Ceiling(duration);
                // The length starts at its largest allowed value.
                numericLength.Value = numericLength.Maximum;
                buttonMake.Enabled = true;
            }
        }

        private void OpenClickHandler(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                try
                {
                    SourceFileName = dialog.FileName;
                }
                catch (Exception exc)
                {
                    // The failure is shown in the result label instead of ending the program.
                    labelResult.Text = exc.Message;
                }
            }
        }

        private void MakeClickHandler(object sender, EventArgs e)
        {
            // For a clip named "Ring clip.flv", the ringtone is named "Ring clip-ringtone.mp3" and
            // goes in the folder that FileManager.GetFileFolder gives.
            string ringtoneFile = Path.Combine(FileManager.GetFileFolder(sourceFileName), Path.GetFileNameWithoutExtension(sourceFileName.Replace('\\', '/')) + "-ringtone.mp3");
            // The invariant culture keeps any decimal point a '.', whatever the locale. Start 5
            // and length 10 give "-ss 5 -t 10 -vn -c:a libmp3lame": the video is dropped and the
            // audio is encoded as MP3.
            string cut = "-ss " + numericStart.Value.ToString(CultureInfo.InvariantCulture) + " -t " + numericLength.Value.ToString(CultureInfo.InvariantCulture) + " -vn -c:a libmp3lame";
            System.Diagnostics.Process ffmpeg = FFmpeg.Start(sourceFileName, cut, ringtoneFile);
            // The error stream is read to its end before waiting. Otherwise ffmpeg can block on a
            // full pipe and WaitForExit never returns.
            ffmpeg.StandardError.ReadToEnd();
            ffmpeg.WaitForExit();
            // Only exit code 0 counts as success.
            labelResult.Text = ffmpeg.ExitCode == 0 ? "Ringtone saved to " + ringtoneFile : "The ringtone could not be made.";
        }
    }
}
