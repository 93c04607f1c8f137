/*
 * Checks the screen shown after a finished download and the ringtone maker reached from it, from
 * the ringtone-only start and from the ringtone start. Each test drives the real windows through
 * the Ui helper, with clips served by the local video site. Download sets up a finished download
 * that the ringtone tests cut from, and it uses the DownloadTests helpers to get there.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RingtoneMaker;
using Xunit;

namespace YoutubeGrabber.Tests
{
    public class CompleteTests
    {
        /// <summary>
        /// Serves a 20 s clip as 360p.flv and downloads it as format 4 (FLV, with no conversion). A
        /// copy that is not activated must also pass the trial choice screen first. The result is
        /// the path the file should have, named after the title.
        /// </summary>
        private static string Download(string id, bool activated, out Start start)
        {
            string url = Ui.MakeClip(id, "Ring clip", "360p.flv");
            Ui.MakeVideo(Path.Combine(Ui.SiteFolder, id, "360p.flv"), 20);
            string folder = DownloadTests.NewFolder();
            Ui.Open(url, activated);
            start = Ui.WaitForScreen<Start>();
            DownloadTests.StartDownload(start, folder, 4);
            if (!activated)
                Ui.Click(Ui.WaitForScreen<YoutubeGrabber.Trial.TrialChoice>(), "continueTrialButton");
            Ui.WaitForScreen<Complete>();
            return Path.Combine(folder, "Ring clip.flv");
        }

        /// <summary>
        /// Only the length is set, so the start stays at its default of 0. The cut's real duration
        /// is then measured from the file written.
        /// </summary>
        private static double MakeRingtone(RingtoneMakerControl maker, int length, string file)
        {
            Ui.Run(() => Ui.Get<NumericUpDown>(maker, "numericLength").Value = length);
            Ui.Click(maker, "buttonMake");
            Assert.Equal("Ringtone saved to " + file, Ui.Text(maker, "labelResult"));
            // The probe prints its number with a '.', so the number is parsed in the invariant
            // culture.
            return double.Parse(Ui.Probe(file, "format=duration"), CultureInfo.InvariantCulture);
        }

        [Fact]
        public void MakeRingtoneCutsTheDownloadedClipWithinTheTrialLimit()
        {
            Start start;
            string file = Download("clip9", false, out start);
            Ui.Click(Ui.Screen(), "makeRingtonePicture");
            RingtoneMakerControl maker = Ui.WaitForScreen<RingtoneMakerControl>();
            Assert.Equal(file, maker.SourceFileName.Replace('\\', '/'));
            // The clip is 20 s, so a maximum of 30 can only come from the trial's limit and not
            // from the clip's own length.
            Assert.Equal(30, Ui.Run(() => Ui.Get<NumericUpDown>(maker, "numericLength").Maximum));

            double seconds = MakeRingtone(maker, 10, Path.Combine(Path.GetDirectoryName(file), "Ring clip-ringtone.mp3"));
            // The range allows a little more than 10 s for the encoded audio's length.
            Assert.InRange(seconds, 9.9, 10.2);
        }

        [Fact]
        public void StartNewDownloadShowsTheStartScreenWithItsChoices()
        {
            Start start;
            Download("clip10", true, out start);
            Ui.Click(Ui.Screen(), "startNewPicture");
            Assert.Same(start, Ui.Screen());
            // Index 4 (FLV) is the choice made for the download before, and it is still selected.
            Assert.Equal(4, Ui.Run(() => Ui.Get<ComboBox>(start, "formatCombo").SelectedIndex));
        }

        [Fact]
        public void MakeRingtoneForADeletedDownloadSaysTheFileIsGone()
        {
            Start start;
            File.Delete(Download("clip11", true, out start));
            Ui.Click(Ui.Screen(), "makeRingtonePicture", true);
            Assert.Equal("Video file doesn't exist to import in ringtone maker.", Ui.AnswerMessage());
        }

        [Fact]
        public void RingtoneOnlyOpensTheMakerEmptyAndMakesARingtoneFromAnOpenedFile()
        {
            string file = Path.Combine(DownloadTests.NewFolder(), "song.mp4");
            Ui.MakeVideo(file, 5);
            // The ringtone-only start opens the maker with no clip, so Make stays disabled until a
            // file is opened.
            Ui.Open("ringtoneOnly", false, FormsContainer.StartType.RingtoneOnly);
            RingtoneMakerControl maker = Ui.WaitForScreen<RingtoneMakerControl>();
            Assert.Null(maker.SourceFileName);
            Assert.False(Ui.Run(() => Ui.Get<Button>(maker, "buttonMake").Enabled));

            Ui.Click(maker, "buttonOpen", true);
            Form dialog = Ui.WaitForDialog();
            Ui.Run(delegate
            {
                Control[] controls = All(dialog).ToArray();
                // The file box of the open dialog is the one combo box that accepts typing. The
                // '&' marking a shortcut key is removed before the button text is compared.
                controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = file;
                controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            });
            // SourceFileName is set only after the dialog closes, so the test waits for it.
            Ui.WaitUntil(() => maker.SourceFileName != null);
            // A 5 s clip cut to 3 s gives song-ringtone.mp3 beside song.mp4.
            double seconds = MakeRingtone(maker, 3, file.Replace("song.mp4", "song-ringtone.mp3"));
            Assert.InRange(seconds, 2.9, 3.2);
        }

        [Fact]
        public void TheRingtoneStartDownloadsAsAndroidPhoneVideoAndOpensTheMaker()
        {
            string url = Ui.MakeClip("clip12", "Ringtone start", "360p.flv");
            Ui.Open(url, false, FormsContainer.StartType.Ringtone);
            RingtoneMakerControl maker = Ui.WaitForScreen<RingtoneMakerControl>();
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ringtone.mp4");
            Ui.WaitUntil(() => maker.SourceFileName != null);
            Assert.Equal(file, maker.SourceFileName.Replace('\\', '/'));
            // The probe lists one codec a line; the first line must be h264.
            Assert.Equal("h264", Ui.Probe(file, "stream=codec_name").Split('\n')[0]);
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            // Lists the controls depth first, each followed by all of its descendants, so the
            // controls inside the dialog's nested panels are found.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
