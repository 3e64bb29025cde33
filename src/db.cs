/*
 * Wraps one OLE DB connection to a Jet database file. The constructor only builds the connection
 * string. OpenDB must run first so that Connection is set before ExeSQL or CloseDB use it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SYDERO;
using System.Net.NetworkInformation;
using System.Data.OleDb;
using System.Linq.Expressions;
using System.Net.Sockets;

namespace SYDERO
{
    internal class db
    {
        public OleDbConnection Connection;
        public string _filename;
        public string _conn;
        public db(string filen)
        {
            _filename = filen;
            _conn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filen + ";Jet OleDb:DataBase Password=<database-password>";
        }

        public void OpenDB()
        {
            // Errors are shown in a message box and then rethrown, so callers still get the
            // original exception.
            try
            {
                Connection = new OleDbConnection(_conn);
                Connection.Open();
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("");
                throw;
            }
        }

        public void CloseDB()
        {
            // Throws if OpenDB never ran, because Connection is then null.
            Connection.Close();
        }

        public System.Data.DataSet ExeSQL(string sql)
        {
            DataSet ds = new DataSet();
            try
            {
                // Fill opens a closed connection itself and closes it afterwards, loading every
                // result table of the query into ds.
                OleDbDataAdapter odd = new OleDbDataAdapter(sql, Connection);
                odd.Fill(ds);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("");
                throw;
            }
            return ds;
        }
    }
}
