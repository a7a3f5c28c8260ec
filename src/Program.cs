/*
 * Runs the query in args[0] over Utility's connection, printing each row's first three columns as
 * integer, text and date, tab-separated; then closes both and prints the image folder path.
 */
using System;
using System.Data.OleDb;

namespace DentaClinic
{
    static class Program
    {
        static void Main(string[] args)
        {
            OleDbConnection con = Utility.openConnection();
            OleDbDataReader dr = new OleDbCommand(args[0], con).ExecuteReader();
            while (dr.Read())
                Console.WriteLine(Utility.getInt32(dr, 0) + "\t" + Utility.getString(dr, 1) + "\t" + Utility.getDateTime(dr, 2));
            Utility.closeDataReader(dr);
            Utility.closeConnection(con);
            Console.WriteLine(Utility.getImgFolderPath());
        }
    }
}
