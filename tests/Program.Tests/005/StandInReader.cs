using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Data;

namespace Program.Tests.Engine
{
    /// <summary>
    /// An IDatabaseReader over the SQL Server Compact
    /// stand-in, on a fresh database made from 005's shipped schema and seed. Both databases
    /// share the one file.
    /// </summary>
    internal sealed class StandInReader : IDatabaseReader, IDisposable
    {
        private readonly SqlCeConnection connection;

        public StandInReader()
        {
            connection = new SqlCeConnection("Data Source=" + Path.Combine(Path.GetTempPath(), "t005", Guid.NewGuid() + ".sdf") + ";Password=unused");
            connection.Open();
            foreach (string name in new[] { "QuestionsSchema", "QuestionsSeed" })
            {
                using (var reader = new StreamReader(typeof(QuestionCaching.QuestionDataCache).Assembly.GetManifestResourceStream("TestEngine.Sql." + name + ".sql")))
                {
                    foreach (string statement in reader.ReadToEnd().Split(';').Where(s => s.Contains("(")))
                    {
                        ExecuteQuery(statement, null).Dispose();
                    }
                }
            }
        }

        public DbDataReader ExecuteQuery(string sql, Dictionary<string, object> parameters)
        {
            var command = new SqlCeCommand(sql, connection);
            foreach (var parameter in parameters ?? new Dictionary<string, object>())
            {
                command.Parameters.AddWithValue(parameter.Key, parameter.Value);
            }
            return command.ExecuteReader();
        }

        public DbDataReader ExecuteResultsQuery(string sql, Dictionary<string, object> parameters)
        {
            return ExecuteQuery(sql, parameters);
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
