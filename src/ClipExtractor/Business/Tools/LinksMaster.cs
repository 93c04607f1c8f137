using System.Configuration;
using System.Diagnostics;

namespace ClipExtractor.Business.Tools
{
    /// <summary>
    /// Opens the maker's pages; each address is the setting named after its link type plus "Link".
    /// </summary>
    public static class LinksMaster
    {
        public enum LinkTypes
        {
            SupportedSites,
            UpgradeSolution,
            DownloadOtherSolutions
        }

        public static void OpenLink(LinkTypes linkType)
        {
            Process.Start(ConfigurationManager.AppSettings[linkType + "Link"]);
        }
    }
}
