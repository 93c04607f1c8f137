/*
 * Checks for pending updates and launches the separate updater by reading two XML files in the
 * Auto Updater folder under common application data. AreThereNewUpdates compares the running
 * product version with the CurrentVersion listed for this project in UpdatesReadyToInstall.xml.
 * RunUpdater starts the executable registered in UpdaterSettings.xml. Both go through LoadXml,
 * which returns null for a missing file.
 */
using System;
using System.IO;
using System.Configuration;
using System.Xml;
using ErrorHandler;

namespace YoutubeGrabber.Updates
{
    /// <summary>
    /// Provides basic methods for updates checking and launching the updater.
    /// </summary>
    public class UpdatesManager
    {
        public bool AreThereNewUpdates()
        {            
            try
            {
                XmlDocument document = GetUpdatesDocument();
                if (document == null)
                    return false;

                // Entries are matched by their ProjectName attribute against the updateProjectName
                // app setting.
                string projectName = ConfigurationManager.AppSettings["updateProjectName"];               

                foreach (XmlNode dataNode in document.GetElementsByTagName("UpdateData"))
                {                   

                    if (dataNode.Attributes["ProjectName"].Value == projectName)
                    {                        
                        string currentVersion = System.Windows.Forms.Application.ProductVersion;
                        if (new Version(currentVersion).CompareTo(new Version(dataNode.Attributes["CurrentVersion"].Value)) == -1)
                        {                            
                            return true;
                        }
                    }
                }
            }
            catch (Exception exc)
             {
                // The error is reported with the non-critical flag, and the method then falls back
                // to false.
                ErrorHandler.ErrorManager.Current.HandleError(exc.StackTrace, "Updates checking error. Details: " + exc.Message, false);
            }
            return false;
        }

        private XmlDocument GetUpdatesDocument()
        {
            return LoadXml(ActualUpdatesFilePath);         
        }

        private string ActualUpdatesFilePath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Auto Updater\\UpdatesReadyToInstall.xml";
            }
        }

        private XmlDocument LoadXml(string file)
        {
            if (!File.Exists(file))
                return null;

            XmlDocument document = new XmlDocument();
            // Clearing XmlResolver keeps Load from fetching external DTDs or entities referenced
            // by the file.
            document.XmlResolver = null;
            document.Load(file);           
            return document;
        }

        private XmlDocument GetUpdatesSettingsDocument()
        {
            return LoadXml(ActualUpdatesSettingsFilePath);
        }

        private string ActualUpdatesSettingsFilePath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Auto Updater\\UpdaterSettings.xml";
            }
        }

        /// <summary>
        /// Launches update manager application.
        /// </summary>
        /// <returns>Returns true in case of success, otherwise returns false.</returns>
        public bool RunUpdater()
        {
            string updaterPath = UpdaterPath;
            // An empty path means the settings file or the Auto Updater entry was not found.
            if (string.IsNullOrEmpty(updaterPath))
                return false;
            try
            {                
                System.Diagnostics.Process.Start(updaterPath);
            }
            catch
            {
                return false;
            }
            return true;           
        }

        
        /// <summary>
        /// Joins InstallationPath and ExecutableName with no separator, so the stored installation
        /// path must end with one. Returns an empty string when the settings file or the entry is
        /// absent.
        /// </summary>
        private string UpdaterPath
        {
            get
            {
                XmlDocument xmlDoc = GetUpdatesSettingsDocument();
                if (xmlDoc == null)
                    return "";

                foreach (XmlNode appNode in xmlDoc.GetElementsByTagName("InstalledApplication"))
                {
                    if (appNode.Attributes["ProjectName"].Value == "Auto Updater")
                        return appNode.Attributes["InstallationPath"].Value + appNode.Attributes["ExecutableName"].Value;
                }
                return "";
            }
        }
    }
}
