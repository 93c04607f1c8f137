using System;
using System.Diagnostics;
using System.Threading;
using ErrorHandler;

namespace ClipExtractor.Business.Multimedia
{
    public delegate void SetProgressDelegate(int progress, int lineIndex);

    /// <summary>
    /// Converts a file to a format and size with ffmpeg in the background, reporting 0..100.
    /// </summary>
    public class Converter11
    {
        public delegate void ConverEventHandler(object sender, EventArgs e);

        public delegate void ProgressDelegate(int percent, string fileName, Converter11 converter);

        public event ConverEventHandler ConvertationEnded;

        public Format Format { get; set; }

        public Resolution Resolution { get; set; }

        public string InputFile { get; set; }

        public string OutputFile { get; set; }

        public ProgressDelegate ProgressHandler { get; set; }

        public void Convert()
        {
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// A failed conversion is reported as a non-critical error and ends nothing.
        /// </summary>
        private void Run()
        {
            string size = Resolution == null || Resolution.Width == 0 ? "" : "-s " + Resolution.Width + "x" + Resolution.Height + " ";
            Process ffmpeg = FFmpeg.Start(InputFile, size + Format.Arguments, OutputFile);
            double duration = 0;
            string line, lastLine = "";
            while ((line = ffmpeg.StandardError.ReadLine()) != null)
            {
                duration = FFmpeg.ReadTime(line, "Duration: ") ?? duration;
                double? time = FFmpeg.ReadTime(line, "time=");
                if (time != null && duration > 0 && ProgressHandler != null)
                    ProgressHandler((int)Math.Min(100, time.Value * 100 / duration), OutputFile, this);
                if (line.Trim() != "")
                    lastLine = line;
            }
            ffmpeg.WaitForExit();
            if (ffmpeg.ExitCode != 0)
            {
                ErrorManager.Current.HandleError(lastLine, "Conversion of " + InputFile + " failed: " + lastLine, false);
                return;
            }
            if (ProgressHandler != null)
                ProgressHandler(100, OutputFile, this);
            if (ConvertationEnded != null)
                ConvertationEnded(this, EventArgs.Empty);
        }
    }
}
