using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace ClipExtractor.Shared.Utilities
{
    /// <summary>
    /// Where the program keeps its files.
    /// </summary>
    public static class FileManager
    {
        /// <summary>
        /// A file in the program's folder under the local application data, made when missing.
        /// </summary>
        public static string GetFileInLocalDataFolder(string fileName)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ConfigurationManager.AppSettings["projectName"]);
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, fileName);
        }

        public static string GetFileInAppDirectory(string fileName)
        {
            return Path.Combine(Application.StartupPath, fileName);
        }

        /// <summary>
        /// The folder part of a path, whichever separator it uses.
        /// </summary>
        public static string GetFileFolder(string filePath)
        {
            return filePath.Substring(0, filePath.LastIndexOfAny(new char[] { '\\', '/' }));
        }

        /// <summary>
        /// Characters a Windows file name can't hold become "_".
        /// </summary>
        public static string MakeFileNameSafe(string fileName)
        {
            foreach (char c in "\\/:*?\"<>|")
            {
                fileName = fileName.Replace(c, '_');
            }
            return fileName;
        }
    }
}
