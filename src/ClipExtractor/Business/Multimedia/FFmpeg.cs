using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace ClipExtractor.Business.Multimedia
{
    /// <summary>
    /// Runs ffmpeg and reads the times it writes.
    /// </summary>
    public static class FFmpeg
    {
        /// <summary>
        /// Starts ffmpeg with its messages redirected; paths are given with this system's separator.
        /// </summary>
        public static Process Start(string input, string arguments, string output)
        {
            ProcessStartInfo info = new ProcessStartInfo("ffmpeg", "-y -i \"" + LocalPath(input) + "\" " + arguments + (output == null ? "" : " \"" + LocalPath(output) + "\""));
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardError = true;
            return Process.Start(info);
        }

        /// <summary>
        /// The duration of a media file in seconds; throws for a file ffmpeg can't read.
        /// </summary>
        public static double GetDuration(string file)
        {
            Process ffmpeg = Start(file, "", null);
            double? duration = null;
            string line;
            while ((line = ffmpeg.StandardError.ReadLine()) != null)
            {
                duration = duration ?? ReadTime(line, "Duration: ");
            }
            ffmpeg.WaitForExit();
            if (duration == null)
                throw new InvalidDataException("Can't read " + file);
            return duration.Value;
        }

        /// <summary>
        /// The seconds in "HH:MM:SS.ss" after the label, or null where the line has none.
        /// </summary>
        public static double? ReadTime(string line, string label)
        {
            int index = line.IndexOf(label);
            TimeSpan time;
            if (index < 0 || !TimeSpan.TryParse(line.Substring(index + label.Length).Split(',', ' ')[0], CultureInfo.InvariantCulture, out time))
                return null;
            return time.TotalSeconds;
        }

        private static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
