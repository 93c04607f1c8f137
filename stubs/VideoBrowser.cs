// Stand-in: the embedded browser control of the Download screen. A browser engine is not rebuilt
// here, so this is a plain control that holds the properties the screen sets.
using System.Windows.Forms;

namespace MovieFinder.ExtendedSolutions.YouTubeDecryptor
{
    public class VideoBrowser : Control
    {
        public string BestUrl { get; set; }

        public Movie EventBoundMovie { get; set; }

        public string PageContent { get; set; }

        public string PlayerUrl { get; set; }

        public int SEndIndex { get; set; }

        public int Sindex { get; set; }

        public string Title { get; set; }
    }
}
