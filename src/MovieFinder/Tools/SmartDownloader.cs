/*
 * Wraps one WebClient so that callers download a stream into a file in the background and receive
 * progress and completion events that name this object as sender. The constructor attaches both
 * forwarding handlers once. DownloadFileAsync starts a transfer, each progress event of the client
 * is repacked as SmartDownloadProgressChangedEventArgs, and CancelAsync ends the transfer through
 * the same client.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace MovieFinder.Tools
{
    public class SmartDownloadProgressChangedEventArgs : EventArgs
    {
        public SmartDownloadProgressChangedEventArgs(int progressPercentage, long totalBytesToReceive)
        {
            ProgressPercentage = progressPercentage;
            TotalBytesToReceive = totalBytesToReceive;
        }

        public int ProgressPercentage { get; private set; }

        /// <summary>
        /// -1 when the server gives no length.
        /// </summary>
        public long TotalBytesToReceive { get; private set; }
    }

    /// <summary>
    /// Downloads a stream into a file in the background, reporting progress.
    /// </summary>
    public class SmartDownloader
    {
        /// <summary>
        /// A WebClient runs one asynchronous operation at a time, so a second DownloadFileAsync on
        /// the same downloader while a transfer runs throws instead of queuing.
        /// </summary>
        private WebClient client = new WebClient();

        public event EventHandler<SmartDownloadProgressChangedEventArgs> DownloadProgressChanged;

        public event AsyncCompletedEventHandler DownloadFileCompleted;

        public SmartDownloader()
        {
            client.DownloadProgressChanged += delegate(object sender, DownloadProgressChangedEventArgs e)
            {
                if (DownloadProgressChanged != null)
                    DownloadProgressChanged(this, new SmartDownloadProgressChangedEventArgs(e.ProgressPercentage, e.TotalBytesToReceive));
            };
            // The completion arguments pass through unchanged, so a cancelled transfer arrives
            // with Cancelled set and a failed one with Error set.
            client.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs e)
            {
                if (DownloadFileCompleted != null)
                    DownloadFileCompleted(this, e);
            };
        }

        public void DownloadFileAsync(string url, string fileName)
        {
            // A malformed or relative address fails here, in new Uri, before any transfer starts
            // or any event is raised.
            client.DownloadFileAsync(new Uri(url), fileName);
        }

        public void CancelAsync()
        {
            client.CancelAsync();
        }
    }
}
