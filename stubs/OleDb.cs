// Stand-in for the Jet OLE DB provider, which exists only on Windows (under Mono, System.Data.OleDb
// is not implemented). It keeps the database named by Data Source as an SQLite file through
// Mono.Data.Sqlite, handing each call on to it.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection connection;

        public OleDbConnection(string connectionString)
        {
            connection = new SqliteConnection(connectionString);
        }

        public void Open() { connection.Open(); }

        public void Close() { connection.Close(); }
    }

    public class OleDbCommand
    {
        private SqliteCommand command;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            command = new SqliteCommand(cmdText, connection.connection);
        }

        public SqliteParameterCollection Parameters { get { return command.Parameters; } }

        public OleDbDataReader ExecuteReader() { return new OleDbDataReader { reader = command.ExecuteReader() }; }

        public int ExecuteNonQuery() { return command.ExecuteNonQuery(); }
    }

    public class OleDbDataReader
    {
        internal SqliteDataReader reader;

        public bool Read() { return reader.Read(); }

        public bool IsDBNull(int idx) { return reader.IsDBNull(idx); }

        public int GetInt32(int idx) { return reader.GetInt32(idx); }

        public string GetString(int idx) { return reader.GetString(idx); }

        public DateTime GetDateTime(int idx) { return reader.GetDateTime(idx); }

        public void Close() { reader.Close(); }
    }
}
