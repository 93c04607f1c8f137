/*
 * Persists a single string to a fixed file in the local data folder, Base64-encoding its UTF-8
 * bytes on write and reversing that on read. Reading returns an empty string when the file is
 * absent or any step fails.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ClipExtractor.Shared.Utilities;

namespace YoutubeGrabber.Trial
{
    public class TrialRecorder
    {
        private string GetFilePath()
        {
            return FileManager.GetFileInLocalDataFolder("Cetd" + ".cedtx");
        }
        public void RecordData(string data)
        {
            // Passing false means the file is overwritten, so only the latest record is kept.
            StreamWriter writer = new StreamWriter(GetFilePath(), false);
            writer.Write(Convert.ToBase64String(Encoding.UTF8.GetBytes(data)));
            writer.Close();
        }
        public string ReadData()
        {
            // Any exception, such as bad Base64 or a locked file, is swallowed and treated like a
            // missing file.
            try
            {
                string filePath = GetFilePath();
                if (File.Exists(filePath))
                {
                    StreamReader reader = new StreamReader(filePath);
                    string base64 = reader.ReadToEnd();
                    reader.Close();
                    return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
                }
            }
            catch (Exception)
            { 
            }
            return "";
        }

        
       
    }
}
