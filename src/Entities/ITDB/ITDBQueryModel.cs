/*
 * Carries a database connection, SQL text and named parameter values together for running one
 * query.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace TalraRio.Entities.ITDB
{
    public class ITDBQueryModel
    {
        public DbConnection Con { get; set; }
        public string Query { get; set; }
        public Dictionary<string, object> QueryParams { get; set; }
    }
}
