/*
 * Wraps provider-neutral ADO.NET calls so that callers pass a connection, SQL text and a
 * name-to-value dictionary, and get back a row count, a new identity, a reader, a filled DataTable
 * or an integer. Every Execute method builds its command the same way, with one input parameter
 * per dictionary entry named by its key. BuildInsertQuery writes @-placeholders from those same
 * keys, so its output pairs with ExecuteInsert and the same dictionary. Nothing here opens or
 * closes the connection. Only ExecuteDataTable therefore works on a closed connection, because its
 * data adapter opens and closes it itself.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;

namespace TalraRio
{
    public static class DBActions
    {
        /// <summary>
        /// Returns the provider's affected-row count. A null queryParams makes the foreach throw,
        /// and an empty dictionary sends the SQL with no parameters.
        /// </summary>
        public static int ExecuteNonQuery(DbConnection con, string query, Dictionary<string, object> queryParams)
        {
            try
            {
                int returnVal;
                using (DbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = query;
                    foreach (KeyValuePair<string, object> param in queryParams)
                    {
                        DbParameter dbp = cmd.CreateParameter();
                        dbp.Direction = ParameterDirection.Input;
                        dbp.ParameterName = param.Key;
                        dbp.Value = param.Value;
                        cmd.Parameters.Add(dbp);
                    }
                    returnVal = cmd.ExecuteNonQuery();
                }
                return returnVal;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the insert, then reads the identity generated on the same connection, and discards
        /// the row count. Both steps must share con and run back to back: another insert on that
        /// connection in between would change the value GetNewID reads.
        /// </summary>
        public static int ExecuteInsert(DbConnection con, string query, Dictionary<string, object> queryParams)
        {
            try
            {
                int returnVal;
                using (DbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = query;
                    foreach (KeyValuePair<string, object> param in queryParams)
                    {
                        DbParameter dbp = cmd.CreateParameter();
                        dbp.Direction = ParameterDirection.Input;
                        dbp.ParameterName = param.Key;
                        dbp.Value = param.Value;
                        cmd.Parameters.Add(dbp);
                    }
                    cmd.ExecuteNonQuery();
                    returnVal = GetNewID(con);
                }
                return returnVal;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static int GetNewID(DbConnection con)
        {
            try
            {
                using (DbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = "SELECT @@IDENTITY";
                    return int.Parse(cmd.ExecuteScalar().ToString());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The command is disposed when the using block ends, but the returned reader stays open.
        /// The caller must dispose the reader, and con must stay open until the reader has been
        /// read.
        /// </summary>
        public static DbDataReader ExecuteReader(DbConnection con, string query, Dictionary<string, object> queryParams)
        {
            try
            {
                DbDataReader returnReader;
                using (DbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = query;
                    foreach (KeyValuePair<string, object> param in queryParams)
                    {
                        DbParameter dbp = cmd.CreateParameter();
                        dbp.Direction = ParameterDirection.Input;
                        dbp.ParameterName = param.Key;
                        dbp.Value = param.Value;
                        cmd.Parameters.Add(dbp);
                    }
                    returnReader = cmd.ExecuteReader();
                }
                return returnReader;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static DataTable ExecuteDataTable(DbConnection con, string query, Dictionary<string, object> queryParams)
        {
            try
            {
                using (DbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = query;
                    foreach (KeyValuePair<string, object> param in queryParams)
                    {
                        DbParameter dbp = cmd.CreateParameter();
                        dbp.Direction = ParameterDirection.Input;
                        dbp.ParameterName = param.Key;
                        dbp.Value = param.Value;
                        cmd.Parameters.Add(dbp);
                    }
                    // Asks DBConnectionFactory for an adapter that matches con's provider, so the
                    // table is filled by the same provider that owns the connection.
                    DbDataAdapter da = DBConnectionFactory.CreateDBAdapter(DBConnectionFactory.GetConnectionType(con));
                    da.SelectCommand = cmd;
                    DataTable returnTable = new DataTable();
                    // Fill opens con if it is closed and closes it again afterwards; an already
                    // open connection is left open.
                    da.Fill(returnTable);
                    return returnTable;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns 0 when the query yields no row (null) or a database NULL. Otherwise the first
        /// column of the first row is converted through its text, so an int 7 gives 7, while text
        /// such as 7.5 makes int.Parse throw FormatException.
        /// </summary>
        public static int ExecuteScalar(DbConnection con, string query, Dictionary<string, object> queryParams)
        {
            try
            {
                int returnInt;
                using (DbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = query;
                    foreach (KeyValuePair<string, object> param in queryParams)
                    {
                        DbParameter dbp = cmd.CreateParameter();
                        dbp.Direction = ParameterDirection.Input;
                        dbp.ParameterName = param.Key;
                        dbp.Value = param.Value;
                        cmd.Parameters.Add(dbp);
                    }
                    object result = cmd.ExecuteScalar();
                    if (result != null && result != DBNull.Value)
                        returnInt = int.Parse(result.ToString());
                    else
                        returnInt = 0;
                }
                return returnInt;
            }
            catch (Exception)
            {
                throw;
            }
        }


        public static string BuildInsertQuery(string tableName, Dictionary<string, object> queryParams)
        {
            string fields = string.Empty;
            string values = string.Empty;
            foreach (KeyValuePair<string, object> param in queryParams)
            {
                fields += param.Key + ", ";
                values += "@" + param.Key + ", ";
            }

            //Build SQL
            string sqlBase = @"INSERT INTO {0} ({1}) VALUES ({2})";
            // TrimEnd strips every trailing comma and space, which removes the separator left
            // after the last key. An empty dictionary yields empty column and value lists.
            return String.Format(sqlBase, tableName, fields.TrimEnd(',', ' '), values.TrimEnd(',', ' '));
        }
    }
}
