// Stand-in for Microsoft SQL Server Compact (System.Data.SqlServerCe): SqlCeConnection, SqlCeCommand and
// SqlCeParameter with the members 005_App calls, handing on to SQLite through Mono.Data.Sqlite.
// It accepts Windows paths, creates the database file and its folder when missing, and ignores a
// Password it cannot apply. It takes part in no ambient transaction. ExecuteReader returns SQLite's reader as a DbDataReader.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;
        private readonly string path;

        public SqlCeConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            path = builder.ContainsKey("Data Source") ? ((string)builder["Data Source"]).Replace('\\', '/') : "";
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ConnectionString);
        }

        public void Open()
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            // No ambient transaction: Mono's WCF leaves completed scopes on the threads it used.
            using (new Transactions.TransactionScope(Transactions.TransactionScopeOption.Suppress))
                Inner.Open();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public class SqlCeCommand : IDisposable
    {
        private readonly SqliteCommand inner;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            inner = new SqliteCommand(commandText, connection.Inner);
            Parameters = new SqlCeParameterCollection(inner);
        }

        public SqlCeParameterCollection Parameters { get; }

        public DbDataReader ExecuteReader()
        {
            return inner.ExecuteReader();
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    public class SqlCeParameter
    {
        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; }
        public object Value { get; }
    }

    public class SqlCeParameterCollection
    {
        private readonly SqliteCommand command;

        internal SqlCeParameterCollection(SqliteCommand command)
        {
            this.command = command;
        }

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new SqlCeParameter(parameterName, value);
            command.Parameters.Add(new SqliteParameter(parameterName, value ?? DBNull.Value));
            return parameter;
        }
    }
}
