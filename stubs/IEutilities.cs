// Stand-in: reads the address of the active Internet Explorer window on Windows. Internet
// Explorer is a host program that isn't here, so this reports no active window.
namespace ClipExtractor.Shared.Utilities
{
    public static class IEutilities
    {
        /// <summary>
        /// The address shown in the active Internet Explorer window; "" when there is none.
        /// </summary>
        public static string GetActiveIEUrl()
        {
            return "";
        }
    }
}
