using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace ClipExtractor.Shared.Utilities.DownloadObjects
{
    public delegate void DownloadHelperHandler(DownloadInfo downloadInfo);

    public class DownloadInfo
    {
        public DownloadInfo(string fileExtension)
        {
            FileExtension = fileExtension;
        }

        /// <summary>
        /// The extension, with the dot, for the stream's content type; "" when unknown.
        /// </summary>
        public string FileExtension { get; private set; }
    }

    /// <summary>
    /// Asks a server for a file's type without downloading it.
    /// </summary>
    public class DownloadHelper
    {
        private static readonly Dictionary<string, string> Extensions = new Dictionary<string, string>
        {
            { "video/x-flv", ".flv" },
            { "video/mp4", ".mp4" },
            { "video/3gpp", ".3gp" },
            { "video/webm", ".webm" }
        };

        /// <summary>
        /// Calls the handler back from a worker thread; an error gives "".
        /// </summary>
        public void GetDownloadInfo(DownloadHelperHandler handler, string url)
        {
            new Thread(delegate()
            {
                string extension = "";
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.Method = "HEAD";
                    using (WebResponse response = request.GetResponse())
                    {
                        Extensions.TryGetValue(response.ContentType.Split(';')[0].Trim(), out extension);
                    }
                }
                catch (WebException)
                {
                }
                handler(new DownloadInfo(extension ?? ""));
            }).Start();
        }
    }
}
