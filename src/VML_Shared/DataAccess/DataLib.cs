using System;
using System.Data;

using Microsoft.Data.Sqlite;

namespace Bralerio.Shared.DataAccess
{
    /// <summary>
    /// Runs queries and statements on the VMGold SQLite database, each call on a connection of its own.
    /// Values are passed as the parameters @p0, @p1, ... in their order.
    /// </summary>
    public class DataLib
    {
        /// <summary>
        /// Used only to open a new connection per call.
        /// </summary>
        private string connectionString = null;

        /// <summary>
        /// Constructor
        /// No-Parameterised Constructor: the database file VMGold.db in the working folder
        /// </summary>
        public DataLib()
            : this("Data Source=VMGold.db")
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionString">Microsoft.Data.Sqlite connection string</param>
        public DataLib(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Runs a query.
        /// </summary>
        /// <param name="commandText">SQL query</param>
        /// <param name="parameterValues">values of @p0, @p1, ...</param>
        /// <returns>DataTable</returns>
        public DataTable ExecuteDataTable(string commandText, params object[] parameterValues)
        {
            // Each call opens and disposes its own connection, so no transaction spans two calls.
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            using (SqliteCommand command = CreateCommand(connection, commandText, parameterValues))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                DataTable table = new DataTable();
                // All rows are loaded before the reader and connection are disposed.
                table.Load(reader);
                return table;
            }
        }

        /// <summary>
        /// Runs one or more statements.
        /// </summary>
        /// <param name="commandText">SQL statements</param>
        /// <param name="parameterValues">values of @p0, @p1, ...</param>
        /// <returns>the number of rows affected</returns>
        public int ExecuteNonQuery(string commandText, params object[] parameterValues)
        {
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            using (SqliteCommand command = CreateCommand(connection, commandText, parameterValues))
            {
                // Every statement in the text is run; the example and tests build the whole schema
                // through this call.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Opens the connection and makes the command with its parameters.
        /// </summary>
        private static SqliteCommand CreateCommand(SqliteConnection connection, string commandText, object[] parameterValues)
        {
            // The connection is opened here, and closed when the caller disposes it.
            connection.Open();
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = commandText;
            for (int i = 0; i < parameterValues.Length; i++)
            {
                // A parameter whose Value is null is refused when the command runs, so null is
                // sent as DBNull for SQL NULL.
                command.Parameters.AddWithValue("@p" + i, parameterValues[i] ?? DBNull.Value);
            }

            return command;
        }
    }
}
