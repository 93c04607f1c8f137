using System.IO;
using System.Windows.Forms;
using Xunit;

namespace YoutubeGrabber.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// Types the folder, sets a file name, picks the format, and starts the download.
        /// </summary>
        internal static Download StartDownload(Start start, string folder, int formatIndex, int resolutionIndex = 0, string fileName = null, bool hd = false)
        {
            if (fileName != null)
            {
                Ui.Click(start, "linkLabelSetFileName", true);
                Form box = Ui.WaitForDialog();
                Ui.Run(delegate
                {
                    Ui.Get<TextBox>(box, "textBoxText").Text = fileName;
                    Ui.Get<Button>(box, "buttonOk").PerformClick();
                });
            }
            Ui.Run(delegate
            {
                Ui.Get<TextBox>(start, "textBoxFolder").Text = folder;
                Ui.Get<ComboBox>(start, "formatCombo").SelectedIndex = formatIndex;
                Ui.Get<ComboBox>(start, "comboBoxResolution").SelectedIndex = resolutionIndex;
                Ui.Get<CheckBox>(start, "checkBoxHd").Checked = hd;
            });
            Ui.Click(start, "startPicture");
            return Ui.WaitForScreen<Download>();
        }

        internal static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Ui.DataHome, Path.GetRandomFileName())).FullName;
        }

        [Fact]
        public void DownloadsTheClipIntoTheTypedFolderUnderTheGivenNameOnce()
        {
            string url = Ui.MakeClip("clip1", "My clip", "360p.flv");
            string folder = NewFolder();
            Ui.Open(url, true);
            Start start = Ui.WaitForScreen<Start>();

            Download download = StartDownload(start, folder, 4, 0, "my video");
            Ui.WaitForScreen<Complete>();

            Assert.True(File.Exists(Path.Combine(folder, "my video.flv")));
            Assert.Equal("My clip", Ui.Text(download, "labelName"));
            Assert.EndsWith(" Kb", Ui.Text(download, "sizeValue"));
            Assert.Equal("100%", Ui.Text(download, "percentLabel"));
            Assert.Equal("", Ui.Get<string>(start, "destinationFileName"));
        }
    }
}
