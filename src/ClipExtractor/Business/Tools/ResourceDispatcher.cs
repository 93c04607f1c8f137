using System;
using System.Globalization;
using System.IO;
using System.Resources;

namespace ClipExtractor.Business.Tools
{
    /// <summary>
    /// Gives the program's messages from a .resources file in the chosen culture:
    /// UI.ru.resources beside UI.resources, falling back to UI.resources.
    /// </summary>
    public class ResourceDispatcher
    {
        private static ResourceDispatcher current = new ResourceDispatcher();

        public static ResourceDispatcher Current
        {
            get { return current; }
        }

        public string ResourceFile { get; set; }

        public CultureInfo Culture { get; set; }

        public string GetResourceValue(string key)
        {
            string value = null;
            if (Culture != null && Culture.Name != "")
                value = ReadValue(Path.ChangeExtension(ResourceFile, Culture.Name + ".resources"), key);
            return value ?? ReadValue(ResourceFile, key);
        }

        private static string ReadValue(string fileName, string key)
        {
            if (!File.Exists(fileName))
                return null;
            using (ResourceSet resources = new ResourceSet(fileName))
            {
                return resources.GetString(key);
            }
        }
    }
}
