using System.Configuration;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ClipExtractor.Business.Tools
{
    /// <summary>
    /// The program's registry entries: the trial marker and the installation path under
    /// HKEY_CURRENT_USER\Software\projectName, and the two Internet Explorer toolbar buttons.
    /// </summary>
    public static class RegistryWorker
    {
        private const string ExtensionsKey = "Software\\Microsoft\\Internet Explorer\\Extensions\\";
        private const string ButtonId = "{5F2A4C1E-7B3D-4E8A-9C61-2D0B8E4F1A37}";
        private const string RingButtonId = "{9B7E3D25-1C4F-4A6B-8E02-F3D61A5C7B49}";
        private const string TrialStartedValue = "TrialStarted";

        private static string ProjectKey
        {
            get { return "Software\\" + ConfigurationManager.AppSettings["projectName"]; }
        }

        public static bool IsTrialStarted()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProjectKey))
            {
                return key != null && key.GetValue(TrialStartedValue) != null;
            }
        }

        public static void CreateTrialStartedKey()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ProjectKey))
            {
                key.SetValue(TrialStartedValue, 1);
            }
        }

        public static void RemoveInstallationPathKey()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProjectKey, true))
            {
                if (key != null)
                    key.DeleteValue("InstallationPath", false);
            }
        }

        public static bool IsButtonAlreadyInstalled()
        {
            return IsInstalled(ButtonId);
        }

        public static bool IsRingButtonAlreadyInstalled()
        {
            return IsInstalled(RingButtonId);
        }

        public static void InstallIEButton()
        {
            InstallButton(ButtonId, ConfigurationManager.AppSettings["appName"], "\"" + Application.ExecutablePath + "\"");
        }

        public static void InstallIEringButton()
        {
            InstallButton(RingButtonId, "Make ringtone", "\"" + Application.ExecutablePath + "\" link -ringtone");
        }

        /// <summary>
        /// Removes the two buttons; the trial marker stays.
        /// </summary>
        public static void CleanRegistry()
        {
            Registry.CurrentUser.DeleteSubKeyTree(ExtensionsKey + ButtonId, false);
            Registry.CurrentUser.DeleteSubKeyTree(ExtensionsKey + RingButtonId, false);
        }

        private static bool IsInstalled(string buttonId)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ExtensionsKey + buttonId))
            {
                return key != null;
            }
        }

        private static void InstallButton(string buttonId, string text, string exec)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ExtensionsKey + buttonId))
            {
                key.SetValue("ButtonText", text);
                key.SetValue("Exec", exec);
                key.SetValue("Icon", Application.ExecutablePath + ",0");
                key.SetValue("HotIcon", Application.ExecutablePath + ",0");
                key.SetValue("CLSID", "{1FBA04EE-3024-11D2-8F1F-0000F87ABD16}");
                key.SetValue("Default Visible", "Yes");
            }
        }
    }
}
