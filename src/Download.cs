/*
 * Drives one clip download from a page URL to a finished file and reports it on this form. Loading
 * starts a background thread that resolves the page into a movie. Its found event checks the movie
 * URL, asks a helper for the source file extension, then starts an asynchronous download to
 * path\name+extension. When that finishes, the file is converted to the requested format, or
 * treated as done if its extension already matches, and the container then switches to a
 * completion or ringtone view. Worker-thread callbacks are re-posted to the UI thread with
 * BeginInvoke; the bar covers 0–85% for the download and 85–100% for conversion.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MovieFinder;
using System.Threading;
using YoutubeGrabber.Properties;
using ClipExtractor.Business.Taf;
using ClipExtractor.Business.Multimedia;
using ClipExtractor.Business.Tools;
using ClipExtractor.Shared.Utilities;
using ClipExtractor.Business.Controls;
using MovieFinder.ExtendedSolutions.YouTubeDecryptor;
using MovieFinder.Tools;
using ClipExtractor.Shared.Utilities.DownloadObjects;

namespace YoutubeGrabber
{
	public partial class Download : CommonForm
	{
        #region - Members -

        /// <summary>
        /// Page URL from the caller; it goes to the finder, into error text and to the Complete
        /// view.
        /// </summary>
        private string url;

        /// <summary>
        /// Set only when the download starts; the cancel link checks it for null to tell whether
        /// there is anything to cancel yet.
        /// </summary>
        private MovieFinder.Tools.SmartDownloader downloadClient;
        /// <summary>
        /// Finder that raised MovieFound; DownloadMovie reads the movie name and URL from its
        /// Result.
        /// </summary>
        private ExtendedFinder finder;

        private Format format;
        private string path;
        private Resolution resolution;
        private string outputFile;
        /// <summary>
        /// Extension of the downloaded file. It stays .flv unless the download helper reports a
        /// non-empty one, and it is compared with the target format's extension to decide whether
        /// conversion is needed.
        /// </summary>
        private string extension = ".flv";
        /// <summary>
        /// When true, the finder gets SelectResolutionHandler so the user can pick among several
        /// resolutions.
        /// </summary>
        private bool hdIfPossible;
        /// <summary>
        /// Chooses between the ringtone editor and the Complete view once the file is ready.
        /// </summary>
        private bool asRingtone;
		
		/// <summary>
		/// Set just before the download starts; GetRemainingTime extrapolates from the time elapsed
		/// since then.
		/// </summary>
		private DateTime startTime;

        #endregion

        #region - Constructors -

        /// <summary>
        /// Same as the full constructor with asRingtone false.
        /// </summary>
        public Download(string url, Format format, Resolution resolution, string path, string fileName, bool hdIfPossible)
            :this(url, format, resolution, path, fileName, hdIfPossible, false)
        {
        }

		public Download(string url, Format format, Resolution resolution, string path, string fileName, bool hdIfPossible, bool asRingtone)
		{
			this.url = url;
			this.format = format;
			this.path = path;
			this.outputFile = fileName;
			this.resolution = resolution;
            this.hdIfPossible = hdIfPossible;
            this.asRingtone = asRingtone;

			InitializeComponent();

			// Starts with an empty bar; every progress method scales the width so that 100% is 247
			// pixels.
			this.progressImage.Width = 0;
		}
        #endregion

        /// <summary>
        /// Assumes each percent takes as long as the average so far. Example: 60 s elapsed at 20%
        /// gives 3 s per percent, and 80 remaining percent give 240 s, shown as "4:00 minutes". At
        /// 0% there is nothing to divide by, so an empty string is returned.
        /// </summary>
        string GetRemainingTime(MovieFinder.Tools.SmartDownloadProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                return "";
            }

            DateTime currentTime = DateTime.Now;
            TimeSpan elapsedTime = currentTime.Subtract(this.startTime);

            long elapsedTicksForOnePercent = elapsedTime.Ticks / e.ProgressPercentage;
            long remainingTicks = elapsedTicksForOnePercent * (100 - e.ProgressPercentage);

            TimeSpan remainingTime = new TimeSpan(remainingTicks);
            // Minutes are whole TotalMinutes, so times over an hour show as e.g. 75:30 rather than
            // in hours.
            return ((int)remainingTime.TotalMinutes).ToString() + ":" + GetSeconds(remainingTime.Seconds) + " minutes";
        }

        /// <summary>
        /// Pads to two digits: 7 becomes "07", and 12 stays "12".
        /// </summary>
        string GetSeconds(double seconds)
        {
            if (seconds > 9)
            {
                return seconds.ToString();
            }
            return "0" + seconds.ToString();
        }

        private delegate void SetProgressDelegate(MovieFinder.Tools.SmartDownloadProgressChangedEventArgs percents);

        /// <summary>
        /// Download events arrive on a worker thread, so the method re-posts itself to the UI
        /// thread. A null argument resets the bar to 1 pixel before the download. When the total
        /// size is unknown (-1), the bar is fixed at 80% and size and time show N/A.
        /// </summary>
        private void SetProgress(MovieFinder.Tools.SmartDownloadProgressChangedEventArgs e)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new SetProgressDelegate(this.SetProgress), new object[] { e });
            else
            {
                if (e == null)
                {
                    this.progressImage.Width = 1;
                    return;
                }

                if (e.TotalBytesToReceive == -1)
                {
                    int progress = 80;
                    this.progressImage.Width = 247 * progress / 100;
                    this.sizeValue.Text = "N/A";
                    this.percentLabel.Text = progress + "%";
                    this.labelRemaining.Text = "N/A";
                    return;
                }
                // The download fills only 85% of the bar so conversion can use the rest: 50%
                // downloaded gives 42%, and a width of 247*42/100 = 103 pixels.
                int progressFake = (int)(e.ProgressPercentage * 0.85);
                this.progressImage.Width = 247 * progressFake / 100;
                // Integer division by 1000, so 1,500,000 bytes shows as 1500 Kb.
                this.sizeValue.Text = (e.TotalBytesToReceive / 1000) + " Kb";
                this.percentLabel.Text = progressFake + "%";

                this.labelRemaining.Text = GetRemainingTime(e);
            }
        }

        /// <summary>
        /// Re-posts to the UI thread like SetProgress; progress arrives already mapped to 85–100 by
        /// ConversionProgressChanged, and the time label switches to the localized Conversion text.
        /// </summary>
        private void SetConversionProgress(int progress, int lineIndex)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new ClipExtractor.Business.Multimedia.SetProgressDelegate(this.SetConversionProgress), new object[] { progress, lineIndex });
            else
            {
                this.progressImage.Width = 247 * progress / 100;
                this.percentLabel.Text = progress + "%";
                this.labelRemaining.Text = ResourceDispatcher.Current.GetResourceValue("Conversion");
            }
        }

        /// <summary>
        /// Called by the finder only when hdIfPossible is set. With more than one resolution, a
        /// modal popup lets the user choose and its Selection is returned; with one, that one is
        /// returned without asking.
        /// </summary>
        private ExtendedFinder.Resolution SelectResolutionHandler(ExtendedFinder.Resolution[] resolutions)
        {
            if (resolutions.Length > 1)
            {
                ResolutionSelectorPopup resolutionSelector = new ResolutionSelectorPopup(resolutions);
                resolutionSelector.ShowDialog();
                return resolutionSelector.Selection;
            }
            else
                return resolutions[0];
        }

        /// <summary>
        /// Runs on the thread started in Download_Load. FindByUrl reports success through
        /// MovieFound. Any exception sends the user back to a new Start form and shows a message
        /// chosen by the exception's type.
        /// </summary>
        void StartFinderAsync()
        {
            try
            {
                ExtendedFinder movieFinder = new ExtendedFinder(true, false);
                movieFinder.MovieFound += this.FinderMovieFound;
                if (hdIfPossible) movieFinder.SelectResolution = this.SelectResolutionHandler;

                movieFinder.FindByUrl(url);
            }
            catch (Exception exc)
            {
                FormsContainer.Instance.Add("start", new Start());
                // GetType().Equals matches only the exact type, so subclasses of these exceptions
                // fall through to the generic not-found message.
                if (exc.GetType().Equals(typeof(LimitException)))
                {
                    // The limit exception carries the solution name in Data under solutionName,
                    // which goes into the upgrade question; Yes opens the upgrade link.
                    object solutionNameWithoutVersion = exc.Data["solutionName"];

                    if(GMessageBox.ShowQuestion(string.Format(ResourceDispatcher.Current.GetResourceValue("UpgradeMessage"), solutionNameWithoutVersion)) == GMessageBox.Result.Yes)
                        LinksMaster.OpenLink(LinksMaster.LinkTypes.UpgradeSolution);
                }
                else if (exc.GetType().Equals(typeof(SiteIsNotSupportedException)))
                {
                    if(GMessageBox.ShowQuestion(ResourceDispatcher.Current.GetResourceValue("SiteNotSupportedMessage")) == GMessageBox.Result.Yes)
                        LinksMaster.OpenLink(LinksMaster.LinkTypes.DownloadOtherSolutions);
                }
                else
                    GMessageBox.ShowExclamation(ResourceDispatcher.Current.GetResourceValue("MovieNotFoundMessage"));
            }
        }

        /// <summary>
        /// Decorates the controls, then resolves the movie on its own thread so the form stays
        /// responsive.
        /// </summary>
        private void Download_Load(object sender, EventArgs e)
		{
            Decorate(this);

		    Thread startThread = new Thread(new ThreadStart(StartFinderAsync));
            startThread.Start();
		}

	    private delegate void MovieInfoDelegate(MovieFinder.Movie e);
        private class MovieInfoArgs
        {
            private MovieFinder.Movie movieInfo;
            public MovieFinder.Movie MovieInfo
            {
                get { return movieInfo;}
                set { movieInfo = value;}
            }

        }
        /// <summary>
        /// Re-posts to the UI thread before showing the movie's name and description.
        /// </summary>
        private void DisplayMovieInformation(MovieFinder.Movie movie)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new MovieInfoDelegate(this.DisplayMovieInformation), new object[] { movie });
            else
            {
                this.labelName.Text = movie.Name;
                this.labelDescription.Text = movie.Description;
            }
        }

        /// <summary>
        /// The helper answers asynchronously through SourceFileExtensionReceived, which carries the
        /// flow on.
        /// </summary>
        void GetSourceFileExtension(string url)
        {
            DownloadHelper downloadHelper = new DownloadHelper();
            downloadHelper.GetDownloadInfo(new DownloadHelperHandler(this.SourceFileExtensionReceived), url);
        }

        /// <summary>
        /// On the UI thread it keeps the .flv default when the reported extension is empty. Only
        /// then does it start the download, so the file is saved with the right extension.
        /// </summary>
        void SourceFileExtensionReceived(DownloadInfo downloadInfo)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new DownloadHelperHandler(this.SourceFileExtensionReceived), new object[] { downloadInfo });
            else
            {
                if (downloadInfo.FileExtension != "")
                {
                    extension = downloadInfo.FileExtension;
                }

                DownloadMovie();
            }
        }

        /// <summary>
        /// Shows the movie info, resets the bar, then starts the download. downloadClient and
        /// startTime are set before DownloadFileAsync so that cancelling and the time estimate work
        /// from the first progress event.
        /// </summary>
        void DownloadMovie()
        {
            DisplayMovieInformation(finder.Result);

            SetProgress(null);

            SmartDownloader smartDownloader = new MovieFinder.Tools.SmartDownloader();

            downloadClient = smartDownloader;
            startTime = DateTime.Now;
            smartDownloader.DownloadProgressChanged += DownloadProgressChanged;
            smartDownloader.DownloadFileCompleted += DownloadFileCompleted;

            // An empty file name means the movie name is used. Either way the name is made
            // file-system safe, and the result is reused for the conversion and completion paths.
            if (outputFile == "")
                outputFile = FileManager.MakeFileNameSafe(this.finder.Result.Name);
            else
                outputFile = FileManager.MakeFileNameSafe(outputFile);

            smartDownloader.DownloadFileAsync(this.finder.Result.MovieUrl, path + "\\" + outputFile + extension);
        }

        /// <summary>
        /// Raised by the finder. The Uri constructor only checks that MovieUrl parses; if it does
        /// not, the error is logged and the flow stops here.
        /// </summary>
        public void FinderMovieFound(object sender, EventArgs e)
        {
            ExtendedFinder senderFinder = sender as ExtendedFinder;
            this.finder = senderFinder;
            Movie movieInfo = senderFinder.Result;

            try
            {
                Uri testUri = new Uri(movieInfo.MovieUrl);
            }
            catch (Exception ex)
            {
                WorkAroundException(ex, this.url);
                return;
            }

            GetSourceFileExtension(movieInfo.MovieUrl);
        }

        void WorkAroundException(Exception ex, string url)
        {
            // Logs the stack trace with the message and page URL, then pops the start entry from
            // the forms container.
            ErrorHandler.ErrorManager.Current.HandleError(ex.StackTrace, ex.Message + ". Download failed at: " + this.url + " " + ResourceDispatcher.Current.GetResourceValue("MovieNotFoundMessage"), false);
            FormsContainer.Instance.Pop("start");
        }

		/// <summary>
		/// On success, conversion is skipped when the downloaded extension already equals the
		/// target format's; otherwise Converter11 writes path\name+format extension beside the
		/// input. On an error, SignatureManager is cleared and a firewall hint is shown. A
		/// cancelled download does nothing here.
		/// </summary>
		private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
		    if (!e.Cancelled && e.Error == null)
            {
                if (format.Extension == extension)
                {
                    WorkAroundHDissue();
                    return;
                }

                Converter11 converter = new Converter11();
                converter.ConvertationEnded += new Converter11.ConverEventHandler(this.ConvertationEnded);
                converter.Format = this.format;
                converter.Resolution = resolution;
                converter.InputFile = path + "\\" + outputFile + extension;
                converter.OutputFile = path + "\\" + outputFile + format.Extension;
                converter.ProgressHandler = this.ConversionProgressChanged;
                converter.Convert();
            }
            else if(e.Error != null && !e.Cancelled)
            {
                new SignatureManager().Clear();
                ErrorHandler.ErrorManager.Current.HandleError(e.Error.StackTrace, e.Error.Message + " " + ResourceDispatcher.Current.GetResourceValue("FirewallMessage"), false);
            }

		}

        /// <summary>
        /// Stands in for a finished conversion: progress 100 maps to 100% on the bar, then the same
        /// completion path as a real conversion runs.
        /// </summary>
        void WorkAroundHDissue()
        {
            ConversionProgressChanged(100, "", null);
            ConvertationEnded(this, new EventArgs());
        }

        /// <summary>
        /// Maps conversion progress 0–100 onto the last 15% of the bar: 40 gives 85 + 6 = 91.
        /// </summary>
        void ConversionProgressChanged(int progress, string fileName, Converter11 converter)
		{
			this.SetConversionProgress((int)(85 + progress * 0.15), 0);
		}

        /// <summary>
        /// Converter events may arrive off the UI thread, so the call is re-posted before
        /// ShowComplete touches the forms.
        /// </summary>
        void ConvertationEnded(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new EventHandler(ConvertationEnded));
            else
                ShowComplete();
        }

        /// <summary>
        /// Both branches use the final file path\name+format extension. The ringtone editor is
        /// created with 30 and gets its source file after it is added to the container.
        /// </summary>
        void ShowComplete()
        {

            if (asRingtone)
            {
                RingtoneMaker.RingtoneMakerControl ring = new RingtoneMaker.RingtoneMakerControl(30);
                FormsContainer.Instance.Add("ringtone", ring);
                ring.SourceFileName = path + "\\" + outputFile + format.Extension;
            }
            else
            {
                FormsContainer.Instance.Add("complete", new Complete(path + "\\" + outputFile + format.Extension, url));
            }
        }

		private void DownloadProgressChanged(object sender, SmartDownloadProgressChangedEventArgs e)
		{
			this.SetProgress(e);
		}

		/// <summary>
		/// Builds path\name from the movie name, with each of / \ " : ? * &lt; &gt; | replaced by
		/// an underscore.
		/// </summary>
		private string prepareOutputFileName(MovieFinder.Finder finder)
		{
			path.TrimEnd(new char[] {'\\', '/'});
			
			return path + "\\" + finder.Result.Name.Replace("/", "_").Replace("\\", "_")
								.Replace("\"", "_").Replace(":", "_").Replace("?", "_")
								.Replace("*", "_").Replace("<", "_").Replace(">", "_")
								.Replace("|", "_");
		}

        /// <summary>
        /// Before DownloadMovie runs there is no downloader to stop, so the user is told cancelling
        /// is not possible yet. After confirmation the download is cancelled, its completion event
        /// sees Cancelled and does nothing, and a new Start form is shown.
        /// </summary>
        private void CancelClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if(this.downloadClient == null)
            {
                GMessageBox.ShowInfo(ResourceDispatcher.Current.GetResourceValue("CantCancelMessage"));
                return;
            }
            if(GMessageBox.ShowQuestion(ResourceDispatcher.Current.GetResourceValue("CancelDownloadMessage")) == GMessageBox.Result.Yes)
            {
                this.downloadClient.CancelAsync();
                FormsContainer.Instance.Add("start", new Start());
            }
        }

        private void TellAFriendHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new TafManager().OpenTafLink();
        }
	}
}
