using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using MovieFinder.ExtendedSolutions.YouTubeDecryptor;

namespace MovieFinder
{
    /// <summary>
    /// Finds YouTube clips: it reads the watch page from the videoSiteAddress setting and takes
    /// the title, description and streams from the page's player data.
    /// </summary>
    public class ExtendedFinder : Finder
    {
        public enum Resolution
        {
            Resolution_144,
            Resolution_360,
            Resolution_480,
            HD,
            Resolution_1080p
        }

        public delegate Resolution ResolutionSelector(Resolution[] resolutions);

        private const string PlayerDataMarker = "ytInitialPlayerResponse = ";
        private const string SolutionName = "YouTube";
        private static readonly int[] Heights = { 144, 360, 480, 720, 1080 };

        private bool extendedSolutions;
        private bool limited;

        public ExtendedFinder(bool extendedSolutions, bool limited)
        {
            this.extendedSolutions = extendedSolutions;
            this.limited = limited;
        }

        /// <summary>
        /// Asked which high-quality stream (720p, 1080p) to take when the clip has some; when it
        /// is not set the best stream up to 480p is taken.
        /// </summary>
        public ResolutionSelector SelectResolution { get; set; }

        public void FindByUrl(string url)
        {
            string siteAddress = ConfigurationManager.AppSettings["videoSiteAddress"].TrimEnd('/');
            Match match = Regex.Match(url, @"^https?://((www\.)?youtube\.com/watch\?(.*&)?v=|youtu\.be/|" + Regex.Escape(siteAddress.Substring(siteAddress.IndexOf("://") + 3)) + @"/watch\?(.*&)?v=)(?<id>[\w-]+)", RegexOptions.IgnoreCase);
            if (!extendedSolutions || !match.Success)
                throw new SiteIsNotSupportedException(url);
            if (limited)
                throw new LimitException(SolutionName);

            string videoId = match.Groups["id"].Value;
            SignatureManager signatureManager = new SignatureManager();
            string json = signatureManager.GetPlayerData(videoId);
            if (json == null)
            {
                WebClient client = new WebClient();
                client.Encoding = Encoding.UTF8;
                string page = client.DownloadString(siteAddress + "/watch?v=" + videoId);
                int start = page.IndexOf(PlayerDataMarker) + PlayerDataMarker.Length;
                json = page.Substring(start, page.IndexOf(";</script>", start) - start);
                signatureManager.KeepPlayerData(videoId, json);
            }

            Dictionary<string, object> playerData = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(json);
            Dictionary<string, object> details = (Dictionary<string, object>)playerData["videoDetails"];
            object[] formats = (object[])((Dictionary<string, object>)playerData["streamingData"])["formats"];
            Dictionary<int, string> streams = new Dictionary<int, string>();
            foreach (Dictionary<string, object> format in formats)
            {
                streams[int.Parse(Regex.Match((string)format["qualityLabel"], @"\d+").Value)] = (string)format["url"];
            }

            int height = streams.Keys.Where(h => h <= 480).DefaultIfEmpty(0).Max();
            Resolution[] highQuality = streams.Keys.Where(h => h >= 720 && Array.IndexOf(Heights, h) >= 0).OrderBy(h => h).Select(h => (Resolution)Array.IndexOf(Heights, h)).ToArray();
            if (SelectResolution != null && highQuality.Length > 0)
                height = Heights[(int)SelectResolution(highQuality)];
            if (!streams.ContainsKey(height))
                throw new WebException("No stream found for " + url);

            Movie movie = new Movie();
            movie.Name = (string)details["title"];
            movie.Description = (string)details["shortDescription"];
            movie.MovieUrl = streams[height];
            OnMovieFound(movie);
        }
    }
}
