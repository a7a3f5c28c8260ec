using System;
using System.Text;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using System.Configuration;

namespace DentaClinic
{
    static class Utility
    {
        /// <summary>
        /// Returns an already opened connection, so the caller owns it and should release it
        /// through closeConnection when done.
        /// </summary>
        public static OleDbConnection openConnection()
        {
            string sConnectionString;

            // The default path below is used only when the key is present with an empty value.
            string dbFileLocation = ConfigurationManager.AppSettings["dbFileLocation"];

            //如果找不到目前的資料庫位置, 則以應用程式執行目錄之DentaClinic.mdb為預設值並寫入config檔案中
            if (dbFileLocation == "")
            {
                dbFileLocation = Path.Combine(Application.StartupPath, "DentaClinic.mdb");
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // The key must already exist in the config file for this assignment to have a
                // setting to write to.
                config.AppSettings.Settings["dbFileLocation"].Value = dbFileLocation;
                config.Save(ConfigurationSaveMode.Modified);
                // Without this refresh, later AppSettings reads in this run would still see the
                // cached empty value instead of the saved path.
                ConfigurationManager.RefreshSection("appSettings");
            }

            // The Jet 4.0 provider opens the Access database file at this path.
            sConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbFileLocation;
            OleDbConnection myConnection = new OleDbConnection(sConnectionString);
            myConnection.Open();

            return myConnection;
        }

        public static string getImgFolderPath()
        {

            string imgFolderPath = ConfigurationManager.AppSettings["imgFolderLocation"];

            //如果找不到目前的圖片資料來位置, 則以應用程式執行目錄之Images子目錄為預設值並寫入config檔案中
            if (imgFolderPath == "")
            {
                imgFolderPath = Path.Combine(Application.StartupPath, "Images");
                // Only the setting is stored; the Images directory itself is not created here.
                writeImgFolderPathToConfig(imgFolderPath);
                
            }

            return imgFolderPath;
        }

        private static void writeImgFolderPathToConfig(string imgFolderPath)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["imgFolderLocation"].Value = imgFolderPath;
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        public static void closeConnection(OleDbConnection con)
        {
            con.Close();
        }

        public static void closeDataReader(OleDbDataReader dr)
        {
            dr.Close();
        }

        /// <summary>
        /// Database NULL becomes 0, so a stored 0 and a NULL look the same to callers.
        /// </summary>
        public static int getInt32(OleDbDataReader dr, int idx)
        {
            if (!dr.IsDBNull(idx))
                return dr.GetInt32(idx);
            else
                return 0;
        }

        /// <summary>
        /// NULL becomes "", so callers cannot tell an empty text column from a missing one.
        /// </summary>
        public static String getString(OleDbDataReader dr, int idx)
        {
            if (!dr.IsDBNull(idx))
                return dr.GetString(idx);
            else
                return "";
        }

        /// <summary>
        /// NULL becomes DateTime.MinValue, which callers can test for as "no date".
        /// </summary>
        public static DateTime getDateTime(OleDbDataReader dr, int idx)
        {
            if (!dr.IsDBNull(idx))
                return dr.GetDateTime(idx);
            else
                return DateTime.MinValue;
        }

    }
}
