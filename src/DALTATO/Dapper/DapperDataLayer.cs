/*
 * Runs one SQL query on a new SqlConnection per call, binds the dictionary as named parameters,
 * and lists all rows before the connection closes.
 */
using Dapper;
using System.Data.SqlClient;

namespace DALTATO.Dapper
{
    public static class DapperDataLayer
    {
        public static IEnumerable<T> Query<T>(string connectionString, string sql, Dictionary<string, object> parameters)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                return connection.Query<T>(sql, new DynamicParameters(parameters)).ToList();
            }
        }
    }
}
