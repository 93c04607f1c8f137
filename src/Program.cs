/*
 * Starts the application: it sets up resources and a UI-thread exception handler, then picks a
 * start mode from the command line. The install, uninstall and update modes do their registry and
 * browser-button work and return without opening a window. Other modes check activation and reach
 * StartForm. StartForm runs the post-update routines when the UpdatePerformed.txt marker is
 * missing, may hand over to a new setup, and otherwise runs FormsContainer on the resolved URL.
 */
using System;
using System.Windows.Forms;
using YoutubeGrabber.Trial;
using System.Threading;
using ErrorHandler;
using YoutubeGrabber.Updates;
using System.IO;
using System.Configuration;
using ClipExtractor.Shared.Utilities;
using ClipExtractor.Business.Tools;
using Registration.Managers;

namespace YoutubeGrabber
{
    static class Program
    {
        public enum StartUpTypes
        {
            Install,
            Uninstall,
            DownloadUpdates,
            Normal,
            Ringtone,
            RingtoneOnly
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] argv)
        {
            // This is set before any other work, so later resource lookups read UI.resources from
            // the executable's folder.
            ClipExtractor.Business.Tools.ResourceDispatcher.Current.ResourceFile = Application.StartupPath + "\\UI.resources";
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
			
            // Exceptions thrown on the UI thread are routed to ThreadExceptionHandler. The handler
            // must be attached before Application.Run starts the message loop.
            Application.ThreadException += new ThreadExceptionEventHandler(ThreadExceptionHandler);

           
            string ffUrl = "";

            
            StartUpTypes currentStartUpType = StartUpTypes.Normal;
            if (argv.Length != 0)
            {
                currentStartUpType = GetStartUpType(argv);
                
                // The first argument is kept as the URL even when it is a mode word. In ringtone
                // starts the call is a URL followed by -ringtone, so argv[0] holds the link.
                ffUrl = argv[0];               

                switch (currentStartUpType)
                {
                    case StartUpTypes.Install:
                        InstallButtons(); 
                        return;
                    case StartUpTypes.Uninstall:
                        RegistryWorker.RemoveInstallationPathKey();
                        RegistryWorker.CleanRegistry();
                        FirefoxManager.UninstallButton();
                        return;
                    case StartUpTypes.DownloadUpdates:
                        // Removing the marker makes IsStartAfterUpdate return true on the next
                        // normal launch, which is when the post-update routines run.
                        DeleteFile(FileManager.GetFileInLocalDataFolder("UpdatePerformed.txt"));
                        return;                    
                }
            }
            
            TrialManager.IsActivated =RegistrationManager.VerifyActivateState(ConfigurationManager.AppSettings["projectName"], true);

            
            StartForm(ffUrl,currentStartUpType);
        }
		

		
		  /// <summary>
		  /// Reports the exception through ErrorManager as critical unless it is a
		  /// NonCriticalException. ExitHandler is attached so the error manager can end the message
		  /// loop.
		  /// </summary>
		  public static void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
		  {
		    ErrorManager.Current.ExitApplicationHandler += new EventHandler(ExitHandler);			
		    ErrorManager.Current.HandleError(e.Exception.StackTrace, e.Exception.Message, !(e.Exception is NonCriticalException));
		  }
			


        public static void ExitHandler(object sender, EventArgs e)
        {                            
            Application.ExitThread();

        }

        /// <summary>
        /// Mode words in the first argument take priority, and a second argument of -ringtone is
        /// checked only otherwise. For example, ["install", "-ringtone"] gives Install, [url,
        /// "-ringtone"] gives Ringtone and a lone URL gives Normal. Matching is exact and
        /// case-sensitive.
        /// </summary>
        private static StartUpTypes GetStartUpType(string[] args)
        {
            if (args.Length > 0)
            {
                switch (args[0])
                {
                    case "install":
                        return StartUpTypes.Install;
                    case "uninstall":
                        return StartUpTypes.Uninstall;
                    case "update":
                        return StartUpTypes.DownloadUpdates;
                    case "ringtoneOnly":
                        return StartUpTypes.RingtoneOnly;
                }
            }
            if (args.Length > 1)
            {
                if (args[1] == "-ringtone")
                {
                    return StartUpTypes.Ringtone;
                }
            }

            return StartUpTypes.Normal;
        }

        

        private static void StartForm(string ffUrl, StartUpTypes currentStartUpType)
        {
            if (IsStartAfterUpdate())
            {
                StartAfterUpdate();
                TransitionUpdateManager transitionManager = new TransitionUpdateManager();
                // When a newly downloaded setup was launched, the method returns without opening
                // the main window.
                if (transitionManager.IsThereANewSetup())
                {
                    return;
                }
            }            

            string youtubeUrl = ffUrl;
            
            // An empty value (no arguments) or the placeholder "link" falls back to
            // IEutilities.GetActiveIEUrl().
            if (youtubeUrl == "" || youtubeUrl == "link")
            {
                youtubeUrl = IEutilities.GetActiveIEUrl();
                
            }           

            FormsContainer.StartType startType;

            // Install, Uninstall and DownloadUpdates never get here because Main returns for them.
            // Only the two ringtone modes need mapping, and everything else becomes Normal.
            if (currentStartUpType == StartUpTypes.Ringtone)
            {
                startType = FormsContainer.StartType.Ringtone;


            }
            else
                if (currentStartUpType == StartUpTypes.RingtoneOnly)
                {
                    startType = FormsContainer.StartType.RingtoneOnly;
                }
                else
                {
                    startType = FormsContainer.StartType.Normal;
                }           
                       
                       
            FormsContainer.Instance = new FormsContainer(youtubeUrl, startType);
            Application.Run(FormsContainer.Instance);           
        }



        /// <summary>
        /// A missing marker is the signal: the file is created with today's date and true is
        /// returned, so later calls return false until the update mode deletes it. A first launch,
        /// when no marker exists yet, also counts.
        /// </summary>
        private static bool IsStartAfterUpdate()
        {
            string infoFileName = FileManager.GetFileInLocalDataFolder("UpdatePerformed.txt");
            if (!File.Exists(infoFileName))
            {
                StreamWriter writer = new StreamWriter(infoFileName);
                writer.WriteLine(DateTime.Now.ToLongDateString());
                writer.Close();
                return true;
            }
            return false;
        }


        /// <summary>
        /// Failures in the file-moving routines are reported as non-critical, so button
        /// installation and the version page still run.
        /// </summary>
        private static void StartAfterUpdate()
        {
            try
            {
                AfterUpdateManager.Current.PerformRoutines();
            }
            catch (Exception exc)
            {
                ErrorManager.Current.HandleError(exc.StackTrace, exc.Message, false);
            }

            InstallButtons();          
            
            string versionInfoFilePath = FileManager.GetFileInAppDirectory("VersionInfo.txt");
            if (File.Exists(versionInfoFilePath))
            {
                OpenVersionInfoPage(versionInfoFilePath);
            }


        }

        /// <summary>
        /// The first line of VersionInfo.txt is passed to Process.Start, which opens it with the
        /// shell's default handler, so a web address opens in the browser.
        /// </summary>
        private static void OpenVersionInfoPage(string filePath)
        {
            StreamReader reader = new StreamReader(filePath);
            string versionInfoLink = reader.ReadLine();
            reader.Close();
            System.Diagnostics.Process.Start (versionInfoLink);
        }

        /// <summary>
        /// The Firefox button is reinstalled on every call, with any existing one removed first.
        /// Each IE button is installed only when the registry check reports it absent.
        /// </summary>
        private static void InstallButtons()
        {
            if (FirefoxManager.IsExtensionInstalled())
            {
                FirefoxManager.UninstallButton(); 
            }
            FirefoxManager.InstallButton();

            if (!RegistryWorker.IsButtonAlreadyInstalled())
            {
                RegistryWorker.InstallIEButton(); 
            }
            if (!RegistryWorker.IsRingButtonAlreadyInstalled())
            {
                RegistryWorker.InstallIEringButton();
            }
        }

        /// <summary>
        /// Any error while deleting is ignored, so the update mode still returns quietly.
        /// </summary>
        private static void DeleteFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch (Exception) 
            { }
        }
    }
}
