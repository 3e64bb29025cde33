// Stand-in for the OLE DB provider off Windows, where Mono has no OleDb and there is no Jet engine:
// it hands the work on to SQLite through Mono.Data.Sqlite. The file that Data Source names opens
// as an SQLite database, and must be there; the Jet password has no counterpart and goes unused.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection
    {
        internal SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder given = new DbConnectionStringBuilder();
            given.ConnectionString = connectionString;
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
            sqlite.DataSource = (string)given["Data Source"];
            sqlite.FailIfMissing = true;
            Sqlite = new SqliteConnection(sqlite.ConnectionString);
        }

        public void Open()
        {
            Sqlite.Open();
        }

        public void Close()
        {
            Sqlite.Close();
        }
    }

    internal class OleDbDataAdapter
    {
        private SqliteDataAdapter adapter;

        public OleDbDataAdapter(string sql, OleDbConnection connection)
        {
            adapter = new SqliteDataAdapter(sql, connection.Sqlite);
        }

        public int Fill(DataSet ds)
        {
            return adapter.Fill(ds);
        }
    }
}
