// Stand-in for SQL Server's System.Data.SqlClient, which can't be had here: SqlConnection hands
// everything on to Microsoft.Data.Sqlite, so the connection string names a SQLite database file.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : SqliteConnection
    {
        public SqlConnection(string? connectionString) : base(connectionString)
        {
        }
    }
}
