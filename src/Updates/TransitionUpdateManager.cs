/*
 * Hands control to a newly downloaded setup program. CreateSetupPathContainerFile records the
 * setup's path in NewSetupPath.txt in the local data folder, and IsThereANewSetup later starts
 * that setup and removes the record.
 */
using System;
using System.IO;
using ClipExtractor.Shared.Utilities;

namespace YoutubeGrabber.Updates
{
    public class TransitionUpdateManager
    {
        private const string CONTAINER_FILE_NAME = "NewSetupPath.txt";

        private string ContainerPath
        {
            get
            {
                return FileManager.GetFileInLocalDataFolder(CONTAINER_FILE_NAME);
            }
        }


        /// <summary>
        /// A setup path file next to the executable is moved into the local data folder, replacing
        /// a copy left there by a setup that failed to start.
        /// </summary>
        public bool IsThereANewSetup()
        {
            if (File.Exists(FileManager.GetFileInAppDirectory(CONTAINER_FILE_NAME)))
            {
                File.Copy(FileManager.GetFileInAppDirectory(CONTAINER_FILE_NAME), ContainerPath, true);
                try
                {
                    File.Delete(FileManager.GetFileInAppDirectory(CONTAINER_FILE_NAME));
                }
                catch { }
            }
            // The stored line is resolved through GetFileInAppDirectory, so it is read relative to
            // the application folder. The record is deleted and true returned only when
            // Process.Start succeeds; if starting fails, the file stays and the method returns
            // false.
            if (File.Exists(ContainerPath))
            { 
                StreamReader reader = new StreamReader(ContainerPath);
                string setupPath = FileManager.GetFileInAppDirectory(reader.ReadLine());
                reader.Close();
                try
                {
                    System.Diagnostics.Process.Start(setupPath);
                    DeleteSetupPathContainerFile();
                    return true;
                }
                catch { }
            }
            return false;
        }

        public void CreateSetupPathContainerFile(string setupPath)
        {
            // Only paths ending in ".exe" (case-sensitive) are recorded, and others are ignored
            // without error.
            if (setupPath.EndsWith(".exe"))
            {
                StreamWriter writer = new StreamWriter(ContainerPath);
                writer.WriteLine(setupPath);
                writer.Close();
            }
        }

        private void DeleteSetupPathContainerFile()
        {
            if (File.Exists(ContainerPath))
            {
                File.Delete(ContainerPath);
            }
        }

    }
}
