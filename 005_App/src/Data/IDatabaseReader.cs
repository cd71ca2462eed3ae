/*
 * Declares two ways to run SQL with named parameter values, each returning a DbDataReader.
 */
using System.Data.Common;
using System.Collections.Generic;

namespace Data
{
    public interface IDatabaseReader
    {
        DbDataReader ExecuteQuery(string sql, Dictionary<string, object> parameters);
        DbDataReader ExecuteResultsQuery(string sql, Dictionary<string, object> parameters);
    }
}
