using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace YoutubeGrabber.Tests
{
    /// <summary>
    /// Drives the program's real screens on one UI thread, as the program's own loop would run
    /// them, and keeps the program's data in a folder of the test run.
    /// </summary>
    public static class Ui
    {
        public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "grabber-tests-" + Process.GetCurrentProcess().Id);
        public static readonly string SiteFolder = Path.Combine(DataHome, "site");
        private static Control invoker;
        private static VideoSite.VideoSite site;

        static Ui()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(DataHome, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(DataHome, "config"));
            Directory.CreateDirectory(SiteFolder);
            Directory.CreateDirectory(Path.Combine(DataHome, "config"));
            ClipExtractor.Business.Tools.ResourceDispatcher.Current.ResourceFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UI.resources");
            // The thread may not touch this class's fields while this constructor runs. Its loop
            // starts again after a critical error has ended it.
            ManualResetEvent ready = new ManualResetEvent(false);
            Control control = null;
            Thread thread = new Thread(delegate()
            {
                control = new Control();
                IntPtr handle = control.Handle;
                ready.Set();
                while (true)
                    Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            invoker = control;
            site = new VideoSite.VideoSite(SiteFolder, System.Configuration.ConfigurationManager.AppSettings["videoSiteAddress"]);
            site.Start();
        }

        /// <summary>
        /// Runs the function on the UI thread as its own loop would, without the test thread's
        /// context, so that a culture it sets stays set.
        /// </summary>
        public static T Run<T>(Func<T> function)
        {
            if (!invoker.InvokeRequired)
                return function();
            IAsyncResult result;
            using (ExecutionContext.SuppressFlow())
            {
                result = invoker.BeginInvoke(function);
            }
            Assert.True(result.AsyncWaitHandle.WaitOne(60000), "The UI thread is blocked");
            return (T)invoker.EndInvoke(result);
        }

        public static void Run(Action action)
        {
            Run<object>(delegate
            {
                action();
                return null;
            });
        }

        /// <summary>
        /// For a click that opens a modal dialog: the UI thread runs it while the test goes on.
        /// </summary>
        public static void Post(Action action)
        {
            using (ExecutionContext.SuppressFlow())
            {
                invoker.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Opens the main window as Program does, in a trial or an activated copy, on fresh data.
        /// </summary>
        public static FormsContainer Open(string url, bool activated, FormsContainer.StartType startType = FormsContainer.StartType.Normal, bool keepData = false)
        {
            Run(delegate
            {
                if (FormsContainer.Instance != null && !FormsContainer.Instance.IsDisposed)
                    FormsContainer.Instance.Close();
            });
            if (!keepData)
            {
                if (Directory.Exists(Path.Combine(DataHome, "data")))
                    Directory.Delete(Path.Combine(DataHome, "data"), true);
                Registry.CurrentUser.DeleteSubKeyTree("Software\\YoutubeGrabber", false);
            }
            Trial.TrialManager.IsActivated = activated;
            return Run(delegate
            {
                FormsContainer.Instance = new FormsContainer(url, startType);
                FormsContainer.Instance.Show();
                return FormsContainer.Instance;
            });
        }

        /// <summary>
        /// The screen the window shows now.
        /// </summary>
        public static Control Screen()
        {
            return Run(() => FormsContainer.Instance.Controls.Cast<Control>().FirstOrDefault(c => c.Visible));
        }

        public static T WaitForScreen<T>() where T : Control
        {
            WaitUntil(() => Screen() is T);
            return (T)Screen();
        }

        /// <summary>
        /// A private field of the object, declared by its class or a base class.
        /// </summary>
        public static T Get<T>(object owner, string field)
        {
            Type type = owner.GetType();
            while (type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance) == null)
                type = type.BaseType;
            return (T)type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static string Text(object owner, string field)
        {
            return Run(() => Get<Control>(owner, field).Text);
        }

        /// <summary>
        /// Clicks a control as the user's click would: a link raises LinkClicked, the rest Click.
        /// </summary>
        public static void Click(object owner, string field, bool post = false)
        {
            Action click = delegate
            {
                Control control = owner as Control;
                if (field != null)
                    control = Get<Control>(owner, field);
                LinkLabel link = control as LinkLabel;
                if (link != null)
                    Invoke(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                else
                    Invoke(control, "OnClick", EventArgs.Empty);
            };
            if (post)
                Post(click);
            else
                Run(click);
        }

        /// <summary>
        /// Waits for a dialog (the main window and the tray's balloon aside) and gives it.
        /// </summary>
        public static Form WaitForDialog()
        {
            Form dialog = null;
            WaitUntil(() => (dialog = Run(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f != FormsContainer.Instance && !f.GetType().Name.Contains("Balloon")))) != null);
            // A dialog is shown before its own loop runs; a click before that would be lost.
            Thread.Sleep(300);
            return dialog;
        }

        /// <summary>
        /// Reads the open message box, answers it with the button of that text, and gives its message.
        /// The box is answered on its own thread, which is a worker's where a worker asked.
        /// </summary>
        public static string AnswerMessage(string button = "OK")
        {
            Form box = WaitForDialog();
            return (string)box.Invoke(new Func<string>(delegate
            {
                string message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                ((Button[])box.GetType().GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).First(b => b != null && b.Text.Replace("&", "") == button).PerformClick();
                return message;
            }));
        }

        public static void WaitUntil(Func<bool> condition, int seconds = 30)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "Timed out");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Makes a clip on the stand-in site: a folder with its title and one file a quality.
        /// </summary>
        public static string MakeClip(string id, string title, params string[] files)
        {
            string folder = Path.Combine(SiteFolder, id);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "title.txt"), title + "\nA test clip");
            foreach (string file in files)
            {
                MakeVideo(Path.Combine(folder, file), 2);
            }
            return System.Configuration.ConfigurationManager.AppSettings["videoSiteAddress"] + "/watch?v=" + id;
        }

        public static void MakeVideo(string file, int seconds, string size = "320x240")
        {
            string codec = file.EndsWith(".flv") ? "-c:v flv -c:a libmp3lame -ar 44100" : "-c:v libx264 -preset ultrafast -pix_fmt yuv420p -c:a aac";
            Process ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-y -loglevel error -f lavfi -i testsrc=duration=" + seconds + ":size=" + size + ":rate=10 -f lavfi -i sine=duration=" + seconds + " " + codec + " \"" + file + "\"") { UseShellExecute = false });
            ffmpeg.WaitForExit();
        }

        /// <summary>
        /// What ffprobe reads of a file: its duration, and the width and height of its video.
        /// </summary>
        public static string Probe(string file, string entries)
        {
            ProcessStartInfo info = new ProcessStartInfo("ffprobe", "-v error -show_entries " + entries + " -of csv=p=0 \"" + file + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            Process ffprobe = Process.Start(info);
            string output = ffprobe.StandardOutput.ReadToEnd().Trim();
            ffprobe.WaitForExit();
            return output;
        }

        private static void Invoke(Control control, string method, EventArgs e)
        {
            Type type = control.GetType();
            while (type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null) == null)
                type = type.BaseType;
            type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }
    }
}
