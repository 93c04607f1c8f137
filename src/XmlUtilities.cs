/*
 * Stores the default download settings as a one-row DataSet, written as a DiffGram to the local
 * data folder. The file name is the appTypeCode app setting plus the data set name; code "X", for
 * example, gives XFlvConverterDefaultSettings.xml. GetStructure supplies the same four-column
 * schema for reading and writing, so the column order must match the DefaultSettings constructor
 * arguments.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ErrorHandler;
using System.Data;

namespace YoutubeGrabber
{
	public class XmlUtilities
	{
		
        public static DefaultSettings GetDefaultSettings()
        {
            DataSet dsSettings = GetStructure();
            string filePath = ClipExtractor.Shared.Utilities.FileManager.GetFileInLocalDataFolder(System.Configuration.ConfigurationManager.AppSettings["appTypeCode"] + dsSettings.DataSetName + ".xml");
            if (!File.Exists(filePath))
                return null;
            try
            {
                // The file is read in DiffGram mode to match how SaveDefaultSettings writes it.
                // Any failure, such as a missing row or a value of the wrong type, deletes the
                // file, so the next call finds no file and returns null.
                dsSettings.ReadXml(filePath, XmlReadMode.DiffGram);
                return new DefaultSettings((int)dsSettings.Tables[0].Rows[0][0], (int)dsSettings.Tables[0].Rows[0][1], (string)dsSettings.Tables[0].Rows[0][2], (string)dsSettings.Tables[0].Rows[0][3]);
            }
            catch
            {
                try
                {
                    File.Delete(filePath);
                }
                catch { }
            }
            return null;
        }

        public static void SaveDefaultSettings(DefaultSettings dSettings)
        {
            try
            {
                DataSet dsSettings = GetStructure();
                // Values are added by position in column order: format index, quality index, save
                // path, culture.
                dsSettings.Tables[0].Rows.Add(new object[] {  dSettings.DownloadVideoFormatIndex,dSettings.DownloadQualityIndex,dSettings.DownloadSaveInPath ,dSettings.Culture});
                dsSettings.WriteXml(ClipExtractor.Shared.Utilities.FileManager.GetFileInLocalDataFolder(System.Configuration.ConfigurationManager.AppSettings["appTypeCode"] + dsSettings.DataSetName + ".xml"), XmlWriteMode.DiffGram);
            }
            catch (Exception exc)
            {
                ErrorManager.Current.HandleError(exc.StackTrace, "An error occured while trying to save default settings.", false);
            }

        }

        private static DataSet GetStructure()
        {
            DataSet dsSettings = new DataSet("FlvConverterDefaultSettings");
            DataTable tblSettings = new DataTable("Settings");
            tblSettings.Columns.Add("DownloadVideoFormatIndex", typeof(int));
            tblSettings.Columns.Add("DownloadQualityIndex", typeof(int));
            tblSettings.Columns.Add("DownloadSaveInPath", typeof(string));
            tblSettings.Columns.Add("DownloadCulture", typeof(string));

            dsSettings.Tables.Add(tblSettings);
            return dsSettings;
        }



}

}
