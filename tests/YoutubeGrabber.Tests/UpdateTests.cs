/*
 * Exercises the update check, which reads UpdatesReadyToInstall.xml from the "Auto Updater" folder
 * under common application data. The constructor creates that folder before each test and Dispose
 * deletes it afterwards. The tests cover a newer offered version showing the Updates link and
 * launching the updater named in UpdaterSettings.xml, and the same or older versions giving no
 * update, plus an error message when ProjectName is missing.
 */
using System;
using System.IO;
using System.Threading;
using YoutubeGrabber.Updates;
using Xunit;

namespace YoutubeGrabber.Tests
{
    public class UpdateTests : IDisposable
    {
        private static readonly string UpdaterFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Auto Updater");

        public UpdateTests()
        {
            Directory.CreateDirectory(UpdaterFolder);
        }

        public void Dispose()
        {
            // A recursive delete, so each test starts with neither XML file present.
            Directory.Delete(UpdaterFolder, true);
        }

        private static void OfferVersion(string attributes)
        {
            File.WriteAllText(Path.Combine(UpdaterFolder, "UpdatesReadyToInstall.xml"), "<Updates><UpdateData " + attributes + " /></Updates>");
        }

        [Fact]
        public void ANewerVersionShowsUpdatesAvailableAndTheLinkRunsTheUpdater()
        {
            // Windows opened by earlier tests check for updates ten seconds after they opened.
            Thread.Sleep(11000);
            Version current = typeof(Program).Assembly.GetName().Version;
            OfferVersion("ProjectName=\"YoutubeGrabber\" CurrentVersion=\"" + new Version(current.Major, current.Minor + 1) + "\"");
            // A failed find replaces the Start screen; the update found after that reaches the new
            // one and the window stays open.
            FormsContainer window = Ui.Open(System.Configuration.ConfigurationManager.AppSettings["videoSiteAddress"] + "/watch?v=nosuchclip", true);
            DownloadTests.StartDownload(Ui.WaitForScreen<Start>(), DownloadTests.NewFolder(), 4);
            // An address the site does not have, so the find fails and its message box must be
            // answered.
            Assert.Equal("Movie with specified url not found!", Ui.AnswerMessage());
            Start start = Ui.WaitForScreen<Start>();
            Ui.WaitUntil(() => Ui.Text(start, "linkLabelUpdates") == "Updates available", 20);
            Assert.True(Ui.Run(() => window.Visible && !window.IsDisposed));

            Ui.Click(start, "linkLabelUpdates", true);
            // UpdaterSettings.xml does not exist yet, so launching fails with this message.
            Assert.Equal("Unable to launch Updater. Try re-installing the program.", Ui.AnswerMessage());

            string updater = Path.Combine(DownloadTests.NewFolder(), "updater.sh");
            File.WriteAllText(updater, "#!/bin/sh\necho ran > \"$0.ran\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + updater + "\"").WaitForExit();
            // Names the script's folder, with a trailing slash, and its file name. The script
            // writes a .ran file beside itself, so the test can see that it ran.
            File.WriteAllText(Path.Combine(UpdaterFolder, "UpdaterSettings.xml"), "<Applications><InstalledApplication ProjectName=\"Auto Updater\" InstallationPath=\"" + Path.GetDirectoryName(updater) + "/\" ExecutableName=\"updater.sh\" /></Applications>");
            Ui.Click(start, "linkLabelUpdates");
            Ui.WaitUntil(() => File.Exists(updater + ".ran"));
        }

        [Fact]
        public void TheSameOrAnOlderVersionIsNoUpdateAndAMissingProjectNameIsReported()
        {
            OfferVersion("ProjectName=\"YoutubeGrabber\" CurrentVersion=\"" + typeof(Program).Assembly.GetName().Version + "\"");
            // The same version is not newer; 0.9 below is older, and both must give false.
            Assert.False(new UpdatesManager().AreThereNewUpdates());
            OfferVersion("ProjectName=\"YoutubeGrabber\" CurrentVersion=\"0.9\"");
            Assert.False(new UpdatesManager().AreThereNewUpdates());

            OfferVersion("CurrentVersion=\"99.0\"");
            bool found = true;
            // Posted because the error shows a modal box on the UI thread. The flag starts at true
            // so the wait below sees the call return false.
            Ui.Post(() => found = new UpdatesManager().AreThereNewUpdates());
            Assert.StartsWith("Updates checking error.", Ui.AnswerMessage());
            Ui.WaitUntil(() => !found);
        }
    }
}
