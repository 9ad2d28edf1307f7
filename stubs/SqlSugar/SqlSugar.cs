// Stand-in for SqlSugarCore (not served) and SQL Server (can't run here): runs the project's SQL unchanged
// on SQLite, on the file the connection string names.
using System;
using System.Data;
using Microsoft.Data.Sqlite;

namespace SqlSugar
{
    public enum DbType { SqlServer }

    public class ConnectionConfig
    {
        public string ConnectionString { get; set; }
        public DbType DbType { get; set; }
    }

    public class SugarParameter : SqliteParameter
    {
        public SugarParameter(string name, object value) : base(name, value ?? DBNull.Value) { }
    }

    /// <summary>
    /// DbType is ignored: every query runs on SQLite, unlike SqlSugar, which talks to SQL Server
    /// for DbType.SqlServer.
    /// </summary>
    public class SqlSugarClient(ConnectionConfig config)
    {
        public AdoProvider Ado { get; } = new AdoProvider(config.ConnectionString);
    }

    public class AdoProvider(string connectionString)
    {
        public DataTable GetDataTable(string sql)
        {
            DataTable table = new DataTable();
            using (SqliteConnection connection = Open())
            {
                table.Load(new SqliteCommand(sql, connection).ExecuteReader());
            }
            return table;
        }

        public int ExecuteCommand(string sql, params SugarParameter[] parameters)
        {
            using (SqliteConnection connection = Open())
            {
                SqliteCommand command = new SqliteCommand(sql, connection);
                command.Parameters.AddRange(parameters);
                return command.ExecuteNonQuery();
            }
        }

        private SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(connectionString);
            connection.Open();
            // VARCHAR(n) yields n; CONVERT(n, value, 120) keeps n characters of yyyy-mm-dd hh:mi:ss.
            connection.CreateFunction("VARCHAR", (long length) => length);
            // The style argument is ignored, so every style gives the style-120 layout, unlike SQL
            // Server.
            connection.CreateFunction("CONVERT", (long length, string value, long style) =>
                value == null ? null : DateTime.Parse(value).ToString("yyyy-MM-dd HH:mm:ss").Substring(0, (int)length));
            return connection;
        }
    }
}
