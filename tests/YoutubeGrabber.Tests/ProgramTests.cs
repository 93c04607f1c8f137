/*
 * Starts the built executable under mono as a separate process, with HOME pointed at a fresh
 * folder. Mono's file-based registry therefore lands under that folder, and the tests read its
 * values.xml files back. The constructor copies the executable, its .resources files and the
 * System.* assemblies into another fresh folder, which becomes the install path. The tests cover
 * writing and removing the browser buttons, and the update hand-off the next plain start performs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace YoutubeGrabber.Tests
{
    /// <summary>
    /// Runs the program as a process, with its own home folder and a copy of its files.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own home and app
        /// folders.
        /// </summary>
        private string home = DownloadTests.NewFolder();
        private string app = DownloadTests.NewFolder();

        public ProgramTests()
        {
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.*").Where(f => Path.GetFileName(f).StartsWith("YoutubeGrabber.exe") || f.EndsWith(".resources") || Path.GetFileName(f).StartsWith("System.")))
            {
                File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
            }
        }

        private void Run(params string[] args)
        {
            // The quoted exe path is followed by the arguments joined with spaces. Calling Run()
            // with no arguments starts the program the way a user would.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(app, "YoutubeGrabber.exe") + "\" " + string.Join(" ", args)) { UseShellExecute = false };
            info.EnvironmentVariables["HOME"] = home;
            // With XDG_DATA_HOME gone, mono resolves the local data folder to HOME/.local/share,
            // which is where the update test puts its marker.
            info.EnvironmentVariables.Remove("XDG_DATA_HOME");
            Process program = Process.Start(info);
            // A run that hangs is killed after 30 s, and the exit-code assert below then fails
            // instead of blocking the test.
            if (!program.WaitForExit(30000))
                program.Kill();
            Assert.Equal(0, program.ExitCode);
        }

        /// <summary>
        /// The values of a key of the program's registry, as mono keeps them; null without the key.
        /// </summary>
        private Dictionary<string, string> Values(string key)
        {
            // Mono stores each key as a folder of lowercased names. For example,
            // "Software\\Mozilla\\Firefox\\Extensions" becomes
            // .mono/registry/CurrentUser/software/mozilla/firefox/extensions/values.xml.
            string file = Path.Combine(home, ".mono/registry/CurrentUser", key.ToLowerInvariant().Replace('\\', '/'), "values.xml");
            if (!File.Exists(file))
                return null;
            // Maps each value element's name attribute to its text; a repeated name would make
            // ToDictionary throw.
            return XDocument.Load(file).Root.Elements("value").ToDictionary(v => (string)v.Attribute("name"), v => v.Value);
        }

        private string[] Buttons()
        {
            string folder = Path.Combine(home, ".mono/registry/CurrentUser/software/microsoft/internet explorer/extensions");
            // Each subkey under extensions counts as one button, and its Exec value is returned.
            // Sorting makes the result independent of folder order, and a missing folder gives an
            // empty array.
            return Directory.Exists(folder) ? Directory.GetDirectories(folder).Select(d => Values("software/microsoft/internet explorer/extensions/" + Path.GetFileName(d))["Exec"]).OrderBy(e => e).ToArray() : new string[0];
        }

        [Fact]
        public void InstallWritesTheButtonsOnceAndUninstallRemovesThemButNotTheTrialMarker()
        {
            Run("install");
            // Installing twice must not add duplicates, so exactly two buttons are still expected.
            Run("install");
            string exe = "\"" + Path.Combine(app, "YoutubeGrabber.exe") + "\"";
            // The plain exe path sorts first because it is a prefix of the second entry.
            Assert.Equal(new[] { exe, exe + " link -ringtone" }, Buttons());
            Assert.Single(Values("Software\\Mozilla\\Firefox\\Extensions"));

            string projectKey = Path.Combine(home, ".mono/registry/CurrentUser/software/youtubegrabber");
            Directory.CreateDirectory(projectKey);
            // Writes the program's key by hand so uninstall has an InstallationPath to act on and
            // a TrialStarted value that must survive.
            File.WriteAllText(Path.Combine(projectKey, "values.xml"), "<values><value name=\"InstallationPath\" type=\"string\">" + app + "</value><value name=\"TrialStarted\" type=\"int\">1</value></values>");
            Run("uninstall");
            Assert.Empty(Buttons());
            Assert.Empty(Values("Software\\Mozilla\\Firefox\\Extensions"));
            // InstallationPath is removed, and TrialStarted is the only value left.
            Assert.Equal(new[] { "TrialStarted" }, Values("Software\\YoutubeGrabber").Keys);
        }

        [Fact]
        public void UpdateMakesTheNextStartMoveTheFilesInstallTheButtonsAndRunTheNewSetup()
        {
            string marker = Path.Combine(home, ".local/share/YoutubeGrabber/UpdatePerformed.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(marker));
            File.WriteAllText(marker, "");
            // "update" must delete the marker; the plain start further down must recreate it.
            Run("update");
            Assert.False(File.Exists(marker));

            Directory.CreateDirectory(Path.Combine(app, "new"));
            File.WriteAllText(Path.Combine(app, "new", "a.dll"), "new library");
            // Each line is a source;target pair with backslashes, relative to the app folder. This
            // one moves new/a.dll over a.dll.
            File.WriteAllText(Path.Combine(app, "MovingFiles.txt"), "\\new\\a.dll;\\a.dll\n");
            File.WriteAllText(Path.Combine(app, "setup.sh"), "#!/bin/sh\necho ran > \"$(dirname \"$0\")/setup-ran.txt\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(app, "setup.sh") + "\"").WaitForExit();
            File.WriteAllText(Path.Combine(app, "NewSetupPath.txt"), "setup.sh\n");
            // Both folders hold a NewSetupPath.txt. The assertions expect the script named in the
            // app folder's file to run and that file to be deleted.
            File.WriteAllText(Path.Combine(home, ".local/share/YoutubeGrabber/NewSetupPath.txt"), "a-setup-that-failed.exe\n");
            Run();

            Assert.Equal("new library", File.ReadAllText(Path.Combine(app, "a.dll")));
            Assert.False(File.Exists(Path.Combine(app, "new", "a.dll")));
            Assert.Equal(2, Buttons().Length);
            Assert.True(File.Exists(marker));
            // The setup runs on its own, so the test polls for its output file.
            Ui.WaitUntil(() => File.Exists(Path.Combine(app, "setup-ran.txt")));
            Assert.False(File.Exists(Path.Combine(app, "NewSetupPath.txt")));
        }
    }
}
