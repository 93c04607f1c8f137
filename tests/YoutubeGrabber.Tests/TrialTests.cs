/*
 * Covers the trial copy, where a Start click leads to the TrialChoice screen. The tests check the
 * downloads-left counter and how Continue spends one, which buttons remain at zero, the
 * registration window refusing a code, and the links an activated copy shows.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClipExtractor.Shared.Utilities;
using YoutubeGrabber.Trial;
using Xunit;

namespace YoutubeGrabber.Tests
{
    public class TrialTests
    {
        /// <summary>
        /// Sets the address, clicks Start and waits for TrialChoice; it only works with a trial
        /// copy open.
        /// </summary>
        private static TrialChoice ClickStart(string url)
        {
            Start start = Ui.WaitForScreen<Start>();
            Ui.Run(() => Ui.Get<TextBox>(start, "url").Text = url);
            Ui.Click(start, "startPicture");
            return Ui.WaitForScreen<TrialChoice>();
        }

        [Fact]
        public void TheTrialOffersThreeDownloadsAndContinueSpendsOne()
        {
            // false opens a trial copy on fresh data, which starts at three downloads.
            Ui.Open("", false);
            string url = Ui.MakeClip("clip7", "Trial clip", "360p.flv");
            TrialChoice choice = ClickStart(url);
            Assert.Equal("3 downloads left", Ui.Text(choice, "downloadsRemainingLabel"));

            Ui.Click(choice, "continueTrialButton");
            Download download = Ui.WaitForScreen<Download>();
            Assert.Equal(url, Ui.Get<string>(download, "url"));
            // Waits for Complete so the spent download has been counted before the screen goes
            // back.
            Ui.WaitForScreen<Complete>();

            // Goes back to the Start screen without reopening, so the count of two comes from the
            // same data.
            Ui.Run(() => FormsContainer.Instance.Pop("start"));
            Assert.Equal("2 downloads left", Ui.Text(ClickStart(url), "downloadsRemainingLabel"));
        }

        [Fact]
        public void AtNoDownloadsLeftOnlyEnterCodeAndBuyRemainEvenWithoutTheCountFile()
        {
            Ui.Open("", false);
            // TrialManager is used directly on the test thread to spend all three downloads before
            // the screen is reached.
            Assert.Equal(3, new TrialManager().GetRecordedActionsCount());
            for (int i = 0; i < 3; i++)
            {
                new TrialManager().DecrementAction();
            }
            TrialChoice choice = ClickStart("http://www.youtube.com/watch?v=abc");
            Assert.False(Ui.Run(() => Ui.Get<PictureBox>(choice, "continueTrialButton").Visible));
            Assert.True(Ui.Run(() => Ui.Get<PictureBox>(choice, "enterCodeButton").Visible && Ui.Get<PictureBox>(choice, "buyButton").Visible));

            // Deletes that file from the local data folder while the rest of the data is kept. The
            // reopened trial must still show zero and hide Continue.
            File.Delete(FileManager.GetFileInLocalDataFolder("Cetd.cedtx"));
            Ui.Open("", false, keepData: true);
            choice = ClickStart("http://www.youtube.com/watch?v=abc");
            Assert.Equal("0 downloads left", Ui.Text(choice, "downloadsRemainingLabel"));
            Assert.False(Ui.Run(() => Ui.Get<PictureBox>(choice, "continueTrialButton").Visible));
        }

        [Fact]
        public void EnterCodeOpensTheRegistrationWindowWhichRefusesAnyCode()
        {
            Ui.Open("", false);
            TrialChoice choice = ClickStart("http://www.youtube.com/watch?v=abc");
            Ui.Click(choice, "enterCodeButton", true);
            Form window = Ui.WaitForDialog();
            string message = Ui.Run(delegate
            {
                // Each OfType(...).Single() call means the window must hold exactly one text box,
                // one button and one label.
                window.Controls.OfType<TextBox>().Single().Text = "1234-5678-9012";
                window.Controls.OfType<Button>().Single().PerformClick();
                string text = window.Controls.OfType<Label>().Single().Text;
                window.Close();
                return text;
            });
            Assert.Equal("The code is not valid.", message);
            Assert.False(TrialManager.IsActivated);
        }

        [Fact]
        public void AnActivatedCopyDownloadsAtOnceAndShowsItsOwnLinks()
        {
            string url = Ui.MakeClip("clip8", "Activated clip", "360p.flv");
            Ui.Open(url, true);
            Start start = Ui.WaitForScreen<Start>();
            // The names map in order to the expected flags: Buy and Enter-code are hidden, while
            // Tell-friends and Updates are shown.
            Assert.Equal(new[] { false, false, true, true }, Ui.Run(() => new[] { "buyLink", "enterCodeLinkLabel", "tellFriendsLink", "linkLabelUpdates" }.Select(n => Ui.Get<Control>(start, n).Visible).ToArray()));

            DownloadTests.StartDownload(start, DownloadTests.NewFolder(), 4);
            Complete complete = Ui.WaitForScreen<Complete>();
            Assert.Equal(new[] { false, false, true }, Ui.Run(() => new[] { "buyLink", "enterCodeLinkLabel", "tellFriendsLink" }.Select(n => Ui.Get<Control>(complete, n).Visible).ToArray()));
        }
    }
}
