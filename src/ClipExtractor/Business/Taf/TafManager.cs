using System.Configuration;
using System.Diagnostics;

namespace ClipExtractor.Business.Taf
{
    /// <summary>
    /// Tell a friend: opens the page that the tafLink setting names.
    /// </summary>
    public class TafManager
    {
        public void OpenTafLink()
        {
            Process.Start(ConfigurationManager.AppSettings["tafLink"]);
        }
    }
}
