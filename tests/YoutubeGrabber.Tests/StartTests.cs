/*
 * Drives the Start screen on the UI thread: its first-argument address and build label, validation
 * blinking, the file-name dialog, saving and restoring choices across reopens, and the
 * thread-exception handler. The second argument of Ui.Open is true throughout, so the copy counts
 * as activated and the trial screen never comes in between.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ClipExtractor.Business.Controls;
using ErrorHandler;
using Xunit;

namespace YoutubeGrabber.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsWithTheAddressOfItsFirstArgumentOrNoneAndTheBuildNumber()
        {
            Ui.Open("http://www.youtube.com/watch?v=abc", true);
            Start start = Ui.WaitForScreen<Start>();
            Assert.Equal("http://www.youtube.com/watch?v=abc", Ui.Text(start, "url"));
            Assert.Equal("Build: 1.0.0.0", Ui.Text(start, "labelBuildNo"));

            Ui.Open("", true);
            Assert.Equal("", Ui.Text(Ui.WaitForScreen<Start>(), "url"));
        }

        [Fact]
        public void AnEmptyAddressOrAMissingFolderBlinksItsLabelAndStartsNothing()
        {
            Ui.Open("", true);
            Start start = Ui.WaitForScreen<Start>();
            Ui.Click(start, "startPicture");
            // With an empty address, the blink timer targets the address label.
            Assert.Same(Ui.Get<Label>(start, "urlLink"), Ui.Run(() => Ui.Get<BlinkTimer>(start, "timer").Control));

            // Waits for the timer field to clear, meaning the first blink has ended, so the next
            // click's target is read from a new timer.
            Ui.WaitUntil(() => Ui.Run(() => Ui.Get<BlinkTimer>(start, "timer")) == null);
            Ui.Run(delegate
            {
                Ui.Get<TextBox>(start, "url").Text = "http://www.youtube.com/watch?v=abc";
                // The folder is never created, so the address passes but the destination does not.
                Ui.Get<TextBox>(start, "textBoxFolder").Text = Path.Combine(Ui.DataHome, "missing");
            });
            Ui.Click(start, "startPicture");
            Assert.Same(Ui.Get<Label>(start, "destinationLink"), Ui.Run(() => Ui.Get<BlinkTimer>(start, "timer").Control));
            // The screen is still Start, so no download began.
            Assert.Same(start, Ui.Screen());
        }

        [Fact]
        public void SetFileNameRefusesWhitespaceAndKeepsTheDialogOpen()
        {
            Ui.Open("", true);
            Start start = Ui.WaitForScreen<Start>();
            Ui.Click(start, "linkLabelSetFileName", true);
            Form box = Ui.WaitForDialog();
            Ui.Run(delegate
            {
                // Whitespace only, to check that trimmed-empty input counts as missing.
                Ui.Get<TextBox>(box, "textBoxText").Text = "   ";
                Ui.Get<Button>(box, "buttonOk").PerformClick();
            });
            Assert.Equal("required", Ui.Text(box, "labelMessage"));
            Assert.True(Ui.Run(() => box.Visible));
            Ui.Run(() => Ui.Get<Button>(box, "buttonCancel").PerformClick());
            // After Cancel, destinationFileName is still empty, so the refused text was never
            // taken.
            Assert.Equal("", Ui.Get<string>(start, "destinationFileName"));
        }

        [Fact]
        public void ClosingSavesTheChoicesAndTheNextStartRestoresThem()
        {
            string folder = DownloadTests.NewFolder();
            Ui.Open("", true);
            Start start = Ui.WaitForScreen<Start>();
            Ui.Run(delegate
            {
                Ui.Get<ComboBox>(start, "formatCombo").SelectedIndex = 7;
                Ui.Get<ComboBox>(start, "comboBoxResolution").SelectedIndex = 1;
                Ui.Get<TextBox>(start, "textBoxFolder").Text = folder;
            });

            // Ui.Open closes the current window first, and the choices it saves on closing are
            // what the next screen restores.
            Ui.Open("", true, keepData: true);
            start = Ui.WaitForScreen<Start>();
            Assert.Equal(7, Ui.Run(() => Ui.Get<ComboBox>(start, "formatCombo").SelectedIndex));
            Assert.Equal(1, Ui.Run(() => Ui.Get<ComboBox>(start, "comboBoxResolution").SelectedIndex));
            Assert.Equal(folder, Ui.Text(start, "textBoxFolder"));

            Ui.Run(delegate
            {
                // The window is closed before the settings are written, so its own save on closing
                // cannot overwrite them and the reopen reads 12 and 9.
                FormsContainer.Instance.Close();
                XmlUtilities.SaveDefaultSettings(new DefaultSettings(12, 9, folder, "en"));
            });
            Ui.Open("", true, keepData: true);
            start = Ui.WaitForScreen<Start>();
            // For the saved indexes 12 and 9, both combos are expected to come back at index 0.
            Assert.Equal(0, Ui.Run(() => Ui.Get<ComboBox>(start, "formatCombo").SelectedIndex));
            Assert.Equal(0, Ui.Run(() => Ui.Get<ComboBox>(start, "comboBoxResolution").SelectedIndex));
        }

        [Fact]
        public void AnExceptionOnTheUiThreadIsReportedAndACriticalOneClosesTheProgram()
        {
            FormsContainer window = Ui.Open("", true);
            // Hooked up only inside the try and removed in finally, so later tests do not route
            // thread exceptions through it.
            ThreadExceptionEventHandler handler = Program.ThreadExceptionHandler;
            Application.ThreadException += handler;
            try
            {
                // Posted because the message box is modal and would block the UI thread that Run
                // waits on.
                Ui.Post(() => Application.OnThreadException(new NonCriticalException("A small fault")));
                Assert.Equal("A small fault", Ui.AnswerMessage());
                Assert.True(Ui.Run(() => window.Visible));

                Ui.Post(() => Application.OnThreadException(new InvalidOperationException("A fatal fault")));
                Assert.Equal("A fatal fault", Ui.AnswerMessage());
                // A critical exception hides the window; since that happens after the box is
                // answered, the test polls for it.
                Ui.WaitUntil(() => Ui.Run(() => !window.Visible));
            }
            finally
            {
                Application.ThreadException -= handler;
            }
        }
    }
}
