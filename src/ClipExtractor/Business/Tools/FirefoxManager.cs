using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ClipExtractor.Business.Tools
{
    /// <summary>
    /// Registers the Firefox button's extension, kept in its folder beside the program, under
    /// HKEY_CURRENT_USER\Software\Mozilla\Firefox\Extensions.
    /// </summary>
    public static class FirefoxManager
    {
        private const string ExtensionsKey = "Software\\Mozilla\\Firefox\\Extensions";
        private const string ExtensionId = "grabber-button@extensions.example";

        public static bool IsExtensionInstalled()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ExtensionsKey))
            {
                return key != null && key.GetValue(ExtensionId) != null;
            }
        }

        public static void InstallButton()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ExtensionsKey))
            {
                key.SetValue(ExtensionId, Path.Combine(Application.StartupPath, "FirefoxButton"));
            }
        }

        public static void UninstallButton()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ExtensionsKey, true))
            {
                if (key != null)
                    key.DeleteValue(ExtensionId, false);
            }
        }
    }
}
