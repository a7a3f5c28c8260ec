/*
 * Checks Utility against three configurations: each case saves the two appSettings values, deletes
 * the test database files, and runs its body in a fresh AppDomain, where any exception from check
 * or Utility counts as a failure. The process exit code is 1 when any case fails.
 */
using System;
using System.Configuration;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace DentaClinic
{
    static class Tests
    {
        static readonly string tempDb = Path.Combine(Path.GetTempPath(), "DentaClinicTest.mdb");
        /// <summary>
        /// Counted in the starting domain, because run updates them after DoCallBack returns.
        /// </summary>
        static int passed, failed;

        static int Main()
        {
            run("jobs 1 and 2, empty settings", "", "", () =>
            {
                Utility.closeConnection(Utility.openConnection());
                string path = Path.Combine(Application.StartupPath, "DentaClinic.mdb");
                // Empty settings must make openConnection create DentaClinic.mdb beside the
                // executable and write that path back to the config file.
                check(File.Exists(path) && saved("dbFileLocation") == path);
                path = Path.Combine(Application.StartupPath, "Images");
                check(Utility.getImgFolderPath() == path && saved("imgFolderLocation") == path);
            });
            run("jobs 1 and 2, settings", tempDb, "Photos", () =>
            {
                Utility.closeConnection(Utility.openConnection());
                check(File.Exists(tempDb) && Utility.getImgFolderPath() == "Photos");
            });
            run("job 3", tempDb, "", () =>
            {
                OleDbConnection con = Utility.openConnection();
                new OleDbCommand("CREATE TABLE Patient(ID INTEGER, Name TEXT, Birthday DATETIME)", con).ExecuteNonQuery();
                // The second row is all NULL, to check the defaults the getters return for missing
                // values.
                OleDbCommand insert = new OleDbCommand("INSERT INTO Patient VALUES(@id, @name, @birthday), (NULL, NULL, NULL)", con);
                insert.Parameters.AddWithValue("@id", 7);
                insert.Parameters.AddWithValue("@name", "Chen");
                insert.Parameters.AddWithValue("@birthday", new DateTime(1980, 5, 2));
                insert.ExecuteNonQuery();
                // Descending order puts ID 7 first and the NULL row last, since SQLite sorts NULL
                // below any value.
                OleDbDataReader dr = new OleDbCommand("SELECT * FROM Patient ORDER BY ID DESC", con).ExecuteReader();
                dr.Read();
                check(Utility.getInt32(dr, 0) == 7 && Utility.getString(dr, 1) == "Chen" && Utility.getDateTime(dr, 2) == new DateTime(1980, 5, 2));
                dr.Read();
                // NULL columns come back as 0, an empty string and DateTime.MinValue.
                check(Utility.getInt32(dr, 0) == 0 && Utility.getString(dr, 1) == "" && Utility.getDateTime(dr, 2) == DateTime.MinValue);
                Utility.closeDataReader(dr);
                Utility.closeConnection(con);
            });
            Console.WriteLine(passed + " passed, " + failed + " failed");
            return failed == 0 ? 0 : 1;
        }

        // Mono reads appSettings once a domain, so each case runs in a new one after its settings are saved.
        static void run(string name, string dbFileLocation, string imgFolderLocation, CrossAppDomainDelegate test)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Both keys must already exist in the config file; the indexer yields null otherwise
            // and this runs outside the try.
            config.AppSettings.Settings["dbFileLocation"].Value = dbFileLocation;
            config.AppSettings.Settings["imgFolderLocation"].Value = imgFolderLocation;
            config.Save(ConfigurationSaveMode.Modified);
            File.Delete(tempDb);
            // Removing both database files lets the File.Exists checks show that openConnection
            // created them.
            File.Delete(Path.Combine(Application.StartupPath, "DentaClinic.mdb"));
            try
            {
                AppDomain.CreateDomain(name).DoCallBack(test);
                passed++;
            }
            catch (Exception e)
            {
                failed++;
                Console.WriteLine("FAILED " + name + ": " + e.Message);
            }
        }

        static void check(bool ok)
        {
            if (!ok)
                throw new Exception("wrong result");
        }

        static string saved(string key)
        {
            // Reopens the config from disk, so it sees values Utility saved during the case.
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[key].Value;
        }
    }
}
