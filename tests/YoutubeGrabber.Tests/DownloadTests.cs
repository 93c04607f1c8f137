/*
 * Drives the Start and Download screens through whole downloads from the local video site. The
 * tests cover naming, choosing between HD streams, unsupported or unknown addresses, a stream that
 * the site refuses and cancelling. StartDownload and NewFolder are shared with the other test
 * classes. StartDownload fills in every choice on Start in one pass on the UI thread, then clicks
 * start and returns whatever screen follows.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using MovieFinder.ExtendedSolutions.YouTubeDecryptor;
using System.Windows.Forms;
using Xunit;

namespace YoutubeGrabber.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// Types the folder, sets a file name, picks the format, and starts the download; gives the
        /// Download screen, or null where the trial's choice comes first.
        /// </summary>
        internal static Download StartDownload(Start start, string folder, int formatIndex, int resolutionIndex = 0, string fileName = null, bool hd = false)
        {
            // The name dialog is used only when a name is given. Otherwise the download takes the
            // clip's title.
            if (fileName != null)
            {
                Ui.Click(start, "linkLabelSetFileName", true);
                Form box = Ui.WaitForDialog();
                Ui.Run(delegate
                {
                    Ui.Get<TextBox>(box, "textBoxText").Text = fileName;
                    Ui.Get<Button>(box, "buttonOk").PerformClick();
                });
                // The screen takes the name only once the dialog's own loop has ended.
                Ui.WaitUntil(() => Ui.Get<string>(start, "destinationFileName") == fileName);
            }
            // The resolution and HD choices are always set, to 0 and false by default, so an
            // earlier test's choices do not carry over.
            Ui.Run(delegate
            {
                Ui.Get<TextBox>(start, "textBoxFolder").Text = folder;
                Ui.Get<ComboBox>(start, "formatCombo").SelectedIndex = formatIndex;
                Ui.Get<ComboBox>(start, "comboBoxResolution").SelectedIndex = resolutionIndex;
                Ui.Get<CheckBox>(start, "checkBoxHd").Checked = hd;
            });
            Ui.Click(start, "startPicture");
            // The cast gives null when a trial choice screen or a message is showing instead of
            // Download.
            return Ui.Screen() as Download;
        }

        internal static string NewFolder()
        {
            // Each test gets its own empty folder under a random name, so checks such as Single
            // count only that test's files.
            return Directory.CreateDirectory(Path.Combine(Ui.DataHome, Path.GetRandomFileName())).FullName;
        }

        [Fact]
        public void DownloadsTheClipIntoTheTypedFolderUnderTheGivenNameOnce()
        {
            string url = Ui.MakeClip("clip1", "My clip", "360p.flv");
            string folder = NewFolder();
            Ui.Open(url, true);
            Start start = Ui.WaitForScreen<Start>();

            // Format 4 is FLV, the clip's own type, so the stream is saved as "my video.flv" with
            // no conversion.
            Download download = StartDownload(start, folder, 4, 0, "my video");
            Ui.WaitForScreen<Complete>();

            Assert.True(File.Exists(Path.Combine(folder, "my video.flv")));
            Assert.Equal("My clip", Ui.Text(download, "labelName"));
            Assert.EndsWith(" Kb", Ui.Text(download, "sizeValue"));
            Assert.Equal("100%", Ui.Text(download, "percentLabel"));
            // Once the download ends, the typed name is cleared, so the next download is named
            // after the title again.
            Assert.Equal("", Ui.Get<string>(start, "destinationFileName"));
            Assert.Single(Directory.GetFiles(folder));
        }

        [Fact]
        public void WithHdTheChosenOfTwoHighQualityStreamsIsDownloaded()
        {
            string url = Ui.MakeClip("clip2", "HD clip", "360p.flv", "720p.mp4", "1080p.mp4");
            string folder = NewFolder();
            Ui.Open(url, true);
            // StartDownload goes to Ui.Post instead of being called here, so this thread is free
            // to answer the HD popup that comes before the Download screen.
            Ui.Post(() => StartDownload(Ui.WaitForScreen<Start>(), folder, 1, hd: true));

            // The finder asks from its own thread, so the popup is clicked on that thread.
            Form popup = Ui.WaitForDialog();
            RadioButton[] choices = (RadioButton[])popup.Invoke(new Func<RadioButton[]>(() => Ui.Get<Panel>(popup, "panelRadio").Controls.Cast<RadioButton>().ToArray()));
            // Only the 720p and 1080p streams are offered; the 360p one is not high quality.
            Assert.Equal(new[] { "1280 x 720 (HD)", "1920 x 1080 (Full HD)" }, choices.Select(c => c.Text));
            popup.Invoke(new Action(delegate
            {
                choices[1].Checked = true;
                Ui.Get<Button>(popup, "buttonOk").PerformClick();
            }));

            Ui.WaitForScreen<Complete>();
            // A byte-for-byte match shows that the 1080p file was downloaded as it is and saved
            // under the title with .mp4.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Ui.SiteFolder, "clip2", "1080p.mp4")), File.ReadAllBytes(Path.Combine(folder, "HD clip.mp4")));
        }

        [Fact]
        public void AnotherSiteOrAnUnknownClipIsReportedAndTheStartScreenComesBack()
        {
            // An address on another host is refused, and the test answers No to the question that
            // follows.
            Ui.Open("http://video.example.org/watch?v=abc", true);
            StartDownload(Ui.WaitForScreen<Start>(), NewFolder(), 4);
            Assert.Equal("Specified website is not supported!", Ui.AnswerMessage("No"));
            Ui.WaitForScreen<Start>();

            // The site answers 404 for an id with no folder, which the app reports as a clip that
            // was not found.
            Ui.Open(System.Configuration.ConfigurationManager.AppSettings["videoSiteAddress"] + "/watch?v=nosuchclip", true);
            StartDownload(Ui.WaitForScreen<Start>(), NewFolder(), 4);
            Assert.Equal("Movie with specified url not found!", Ui.AnswerMessage());
            Ui.WaitForScreen<Start>();
        }

        [Fact]
        public void AStreamTheSiteRefusesIsReportedAndTheClipsPlayerDataForgotten()
        {
            string url = Ui.MakeClip("clip3", "Gone clip", "360p.flv");
            Ui.Open(url, true);
            StartDownload(Ui.WaitForScreen<Start>(), NewFolder(), 4);
            Ui.WaitForScreen<Complete>();
            // The first download left the clip's player data kept, so the second try reaches the
            // stream address, which now gives 404.
            File.Delete(Path.Combine(Ui.SiteFolder, "clip3", "360p.flv"));

            Ui.Run(() => FormsContainer.Instance.Pop("start"));
            StartDownload(Ui.WaitForScreen<Start>(), NewFolder(), 4);
            Assert.Contains("Firewall may block", Ui.AnswerMessage());
            // The store behind SignatureManager is static, so a new instance sees what the app
            // kept. Null shows that the entry for clip3 is gone.
            Assert.Null(new SignatureManager().GetPlayerData("clip3"));
        }

        [Fact]
        public void CancelSaysItCantBeforeTheDownloadBeginsAndStopsItDuringIt()
        {
            string url = Ui.MakeClip("clip4", "Long clip");
            // The site sends 65536 bytes every 50 ms. 4,000,000 bytes take 62 chunks, about 3.1 s,
            // which is long enough to cancel partway.
            File.WriteAllBytes(Path.Combine(Ui.SiteFolder, "clip4", "360p.flv"), new byte[4000000]);
            string folder = NewFolder();
            Ui.Open(url, true);
            Start start = Ui.WaitForScreen<Start>();
            // Start and cancel run together in one posted step, so the cancel comes before any
            // transfer begins.
            Ui.Post(delegate
            {
                Download download = StartDownload(start, folder, 4);
                Ui.Click(download, "linkLabelCancel");
            });
            Assert.Equal("Unable to stop the download!", Ui.AnswerMessage());

            Download running = Ui.WaitForScreen<Download>();
            // A percentage shown means the transfer has begun.
            Ui.WaitUntil(() => Ui.Text(running, "percentLabel") != "");
            Ui.Click(running, "linkLabelCancel", true);
            Assert.Equal("Cannot cancel download process when download is currently running. Do you want to cancel?", Ui.AnswerMessage("Yes"));
            Ui.WaitForScreen<Start>();
            // Waiting longer than the whole transfer would take shows that the cancelled download
            // does not go on to Complete later.
            Thread.Sleep(5000);
            Assert.IsType<Start>(Ui.Screen());
        }
    }
}
