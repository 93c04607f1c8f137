/*
 * Checks the format and resolution lists on the Start screen, and the conversion step that runs
 * when the asked-for format differs from the served FLV. The conversion is checked for MP4, for
 * MP3 and for a file that ffmpeg cannot read. The files written are checked with the probe helper,
 * and the screen left behind is checked too.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace YoutubeGrabber.Tests
{
    public class FormatTests
    {
        [Fact]
        public void EachKindOfFormatFillsItsResolutionList()
        {
            // An empty address opens the Start screen without a clip.
            Ui.Open("", true);
            Start start = Ui.WaitForScreen<Start>();
            ComboBox formats = Ui.Get<ComboBox>(start, "formatCombo");
            ComboBox resolutions = Ui.Get<ComboBox>(start, "comboBoxResolution");
            string[] names = Ui.Run(() => formats.Items.Cast<object>().Select(f => f.ToString()).ToArray());
            Assert.Equal(new[] { "AVI", "MP4", "WMV", "iPhone", "FLV", "Windows Phone 7", "Android phone", "3GP", "MP3", "WAV" }, names);

            string[] expected = { "Original, 640 x 360, 854 x 480, 1280 x 720, 1920 x 1080: Original", "320 x 240, 480 x 320, 800 x 480: 800 x 480",
                "176 x 144, 352 x 288: 176 x 144", "Original: Original" };
            // The indexes are FLV, Android phone, 3GP and WAV, in the same order as the expected
            // lists. Each expected list ends with the item selected by default.
            int[] indexes = { 4, 6, 7, 9 };
            for (int i = 0; i < indexes.Length; i++)
            {
                string list = Ui.Run(delegate
                {
                    // Changing the format refills the resolution list at once, so the list is read
                    // in the same pass on the UI thread.
                    formats.SelectedIndex = indexes[i];
                    return string.Join(", ", resolutions.Items.Cast<object>()) + ": " + resolutions.SelectedItem;
                });
                Assert.Equal(expected[i], list);
            }
        }

        [Fact]
        public void AnFlvClipAskedAsMp4OrMp3IsConvertedToIt()
        {
            string url = Ui.MakeClip("clip5", "Convert me", "360p.flv");
            string folder = DownloadTests.NewFolder();
            Ui.Open(url, true);
            Start start = Ui.WaitForScreen<Start>();
            // MP4 with resolution index 1 converts the FLV, and the probe must then report 640 x
            // 360.
            Download download = DownloadTests.StartDownload(start, folder, 1, 1);
            Ui.WaitForScreen<Complete>();
            // During the conversion step, the remaining-time label reads "Conversion".
            Assert.Equal("Conversion", Ui.Text(download, "labelRemaining"));
            Assert.Equal("100%", Ui.Text(download, "percentLabel"));
            Assert.Equal("640,360", Ui.Probe(Path.Combine(folder, "Convert me.mp4"), "stream=width,height"));

            Ui.Run(() => FormsContainer.Instance.Pop("start"));
            // The same Start screen and folder are used again, now with format 8 (MP3), so the
            // file is converted to audio only.
            DownloadTests.StartDownload(start, folder, 8);
            Ui.WaitForScreen<Complete>();
            Assert.Equal("audio", Ui.Probe(Path.Combine(folder, "Convert me.mp3"), "stream=codec_type"));
        }

        [Fact]
        public void AConversionFfmpegCantDoIsReportedInsteadOfComplete()
        {
            string url = Ui.MakeClip("clip6", "Not a video");
            // A text file saved as FLV downloads normally but cannot be converted. The error
            // message replaces Complete, and the Download screen stays.
            File.WriteAllText(Path.Combine(Ui.SiteFolder, "clip6", "360p.flv"), "This is not a video.");
            Ui.Open(url, true);
            DownloadTests.StartDownload(Ui.WaitForScreen<Start>(), DownloadTests.NewFolder(), 1);
            Assert.StartsWith("Conversion of ", Ui.AnswerMessage());
            Assert.IsType<Download>(Ui.Screen());
        }
    }
}
