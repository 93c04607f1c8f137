/*
 * Tracks a small download allowance for the trial and routes the buy and enter-code actions. The
 * remaining count lives in a TrialAction that is XML-serialized here and persisted by
 * TrialRecorder. Every read goes back to storage, so each call sees the latest saved value. The
 * first read with no stored data and no registry marker records the marker and seeds the count at
 * MaxActions.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Configuration;
using ClipExtractor.Business.Tools;
using Registration.Managers;
using ClipExtractor.Shared.Utilities;


namespace YoutubeGrabber.Trial
{
    public class TrialManager
    {
        /// <summary>
        /// Starting allowance, written on the first read that finds neither a record nor the
        /// registry marker.
        /// </summary>
        private const int MaxActions = 3;
        private static bool isActivated;

        public static bool IsActivated
        {
            get { return isActivated; }
            set { isActivated = value; }
        }
        public void DecrementAction()
        {
            // The count is loaded fresh, reduced by one and written back. It can go below zero,
            // which IsActionsLimitReached treats as reached.
            TrialAction action = GetExistingAction();
            action.Count--;
            SaveAction(action);
        }

        private void SaveAction(TrialAction action)
        {
            // The whole record is replaced each time because TrialRecorder overwrites the file.
            string xml = Serialize(action, typeof(TrialAction));
            TrialRecorder recorder = new TrialRecorder();
            recorder.RecordData(xml);
        }

        private TrialAction GetExistingAction()
        {
            TrialRecorder recorder = new TrialRecorder();
            string xml = recorder.ReadData();
            // ReadData also returns an empty string when the file is missing or unreadable, so
            // those cases take this branch too.
            if (string.IsNullOrEmpty(xml))
            {
                // The registry marker tells a first run apart from a missing record later on: only
                // the first run gets the fresh allowance of 3, and later runs get a TrialAction
                // built with its defaults.
                if(!RegistryWorker.IsTrialStarted())
                {
                    RegistryWorker.CreateTrialStartedKey();
                    TrialAction newAction = new TrialAction()
                    {
                        Count = MaxActions
                    };
                    SaveAction(newAction);
                    return newAction;
                }
                else
                {
                    return new TrialAction();
                }
            }
            else
                return this.Deserialize<TrialAction>(xml);
        }

        public valueType Deserialize<valueType>(string xml)
        {
            // The string is read back as UTF-8 bytes; the XML must describe valueType, or
            // Deserialize throws InvalidOperationException.
            XmlSerializer ser = new XmlSerializer(typeof(valueType));
            MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(xml));
            valueType result = (valueType)ser.Deserialize(memStream);
            return result;
        }
        public int GetRecordedActionsCount()
        {
            return GetExistingAction().Count;
        }

        public bool IsActionsLimitReached()
        {
            // Zero and negative counts both count as reached: 3 after setup, then 2, 1 and 0 after
            // three continues.
            return GetRecordedActionsCount() <= 0;
        }
      

        public string Serialize(object item, Type type)
        {
            XmlSerializer xmls = new XmlSerializer(type);
            MemoryStream stream = new MemoryStream();
            
            xmls.Serialize(stream, item);
            // ToArray copies the buffer, so the stream can be disposed before the bytes are
            // decoded.
            byte[] byt = stream.ToArray();
            stream.Dispose();
            var s = Encoding.UTF8.GetString(byt, 0, byt.Length);
            return s;
        }

        
     
       
        public static void EnterCode()
        {
            // Opens the registration window for the project named in the projectName app setting.
            RegistrationManager.ShowRegistrationWindow(System.Configuration.ConfigurationManager.AppSettings["projectName"]);
        }

        public static void Buy()
        {
            Process process = new Process();
            // The PurchaseLink setting is passed to Process.Start as the file to open, so the
            // system opens it with its default handler.
            process.StartInfo = new ProcessStartInfo(System.Configuration.ConfigurationManager.AppSettings["PurchaseLink"]);
            process.Start();
        }
    }

    
    
}
