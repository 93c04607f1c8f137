/*
 * Applies the file replacements listed by an update. MovingFiles.txt beside the executable holds
 * one "source;destination" pair per line. GetFilesArray reads and deletes that list, and MoveFiles
 * copies each source over its destination and then removes the source. The single shared instance
 * is reached through Current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ClipExtractor.Business.Tools;
using ClipExtractor.Shared.Utilities;

namespace YoutubeGrabber.Updates
{
    public class AfterUpdateManager
    {
        private static AfterUpdateManager current = new AfterUpdateManager();

        private AfterUpdateManager() { }

        public static AfterUpdateManager Current
        {
            get
            {
                return current;
            }
        }

        public void PerformRoutines()
        { 
            MoveFiles();
        }

        private void MoveFiles()
        {
            List<string[]> array = GetFilesArray();
             
            string appPath = System.Windows.Forms.Application.StartupPath;
            for (int i = 0; i < array.Count; i++)
            {
                // Both paths are appended directly to the startup path, so entries must begin with
                // a separator, e.g. "\new\a.dll;\a.dll". Missing sources are skipped. A failed
                // copy throws and stops the remaining moves, while a failed delete only leaves the
                // source in place.
                string replacingPath = appPath + array[i][0];
                string replacedPath = appPath + array[i][1];
                if (File.Exists(replacingPath))
                {
                    string folder = FileManager.GetFileFolder(replacedPath);
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    File.Copy(replacingPath, replacedPath, true);
                    try
                    {
                        File.Delete(replacingPath);
                    }
                    catch { }
                }
            }

        }

        /// <summary>
        /// Lines with fewer than two parts are dropped, and parts past the second are ignored. The
        /// list file is deleted after reading so a later start finds nothing to move; a failed
        /// delete is ignored.
        /// </summary>
        private List<string[]> GetFilesArray() 
        {
            List<string[]> filesArray = new List<string[]>();
            string fileName = System.Windows.Forms.Application.StartupPath + "\\MovingFiles.txt";
            if (!File.Exists(fileName))
                return filesArray;
            StreamReader reader = new StreamReader(fileName);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] paths = line.Split(';');
                if (paths.Length > 1)
                    filesArray.Add(paths);
            }
            reader.Close();
            try
            {
                File.Delete(fileName);
            }
            catch { }
            return filesArray;
        }
    }
}
