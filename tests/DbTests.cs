/*
 * Checks that rows written through ExeSQL come back from a later SELECT on the same db object,
 * using a fresh temporary file that is deleted even if an assertion fails.
 */
using System.Data;
using System.IO;
using Xunit;

namespace SYDERO
{
    public class DbTests
    {
        [Fact]
        public void RowsWrittenThroughExeSQLComeBack()
        {
            string file = Path.GetTempFileName();
            try
            {
                db database = new db(file);
                database.OpenDB();
                database.ExeSQL("CREATE TABLE t (a INTEGER, b TEXT)");
                database.ExeSQL("INSERT INTO t VALUES (1, 'x'), (2, 'y')");
                // ORDER BY a fixes Rows[1] as the row with a = 2, so its b must be "y".
                DataTable table = database.ExeSQL("SELECT a, b FROM t ORDER BY a").Tables[0];
                database.CloseDB();
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal("y", table.Rows[1]["b"]);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
