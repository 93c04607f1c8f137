/*
 * Carries four user defaults (video format index, quality index, save folder and culture name) as
 * plain get/set properties with no validation or conversion.
 */
namespace YoutubeGrabber
{
    public class DefaultSettings
    {
        private int downloadVideoFormatIndex;
        private int downloadQualityIndex;
        private string downloadSaveInPath;
        private string culture;

        /// <summary>
        /// Leaves both indexes at 0 and the path and culture null until the properties are set.
        /// </summary>
        public DefaultSettings()
        {

        }

        /// <summary>
        /// Values are stored as given, with no range or null checks.
        /// </summary>
        public DefaultSettings(int downloadVideoFormatIndex, int downloadQualityIndex, string downloadSaveInPath, string culture)
        {
            this.downloadVideoFormatIndex = downloadVideoFormatIndex;
            this.downloadQualityIndex = downloadQualityIndex;
            this.downloadSaveInPath = downloadSaveInPath;
            this.culture = culture;
        }

        public int DownloadVideoFormatIndex {
            get { return downloadVideoFormatIndex; }
            set { downloadVideoFormatIndex = value; }
        }

        public int DownloadQualityIndex
        {
            get { return downloadQualityIndex; }
            set { downloadQualityIndex = value; }
        }

        public string DownloadSaveInPath
        {
            get { return downloadSaveInPath; }
            set { downloadSaveInPath = value; }
        }

        /// <summary>
        /// Kept as a name string and not parsed here, so an unknown culture name fails only where
        /// it is converted.
        /// </summary>
        public string Culture
        {
            get { return culture; }
            set { culture = value; }
        }
    }
}
