/*
 * Reads and updates the WO_Status column of the MLI table through a connection string taken from
 * an ITDBConnection. One method lists the Merge_GUID values whose status is 'Open'. The other sets
 * that status to 'Open' for a given list of GUIDs in one UPDATE. Each call opens and disposes its
 * own connection.
 */
using TalraRio.Entities.ITDB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace TalraRio.Helpers
{
    public static class AMSHelper
    {
        /// <summary>
        /// With an empty newIds the connection is created but never opened, and no statement runs.
        /// A null list throws.
        /// </summary>
        public static void OpenNewInspectionWOStatus(Entities.ITDB.ITDBConnection itCon, List<string> newIds)
        {
            try
            {
                using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.connectionString))
                {
                    if (newIds.Count > 0)
                    {
                        con.Open();
                        Dictionary<string, object> parms = new Dictionary<string, object>();
                        // Builds one named parameter per GUID, so values are never pasted into the
                        // SQL text.
                        string cmdText = "UPDATE MLI SET WO_Status = 'Open' WHERE Merge_GUID IN (";
                        int f = 0;
                        foreach (string key in newIds)
                        {
                            // For ids ["a", "b"] the loop builds "... IN (@GUID0, @GUID1, " with
                            // @GUID0 = "a" and @GUID1 = "b".
                            cmdText += "@GUID" + f + ", ";
                            parms.Add("@GUID" + f, key);
                            f++;
                        }

                        // Drops the trailing ", " (2 chars) and closes the list, giving "... IN
                        // (@GUID0, @GUID1)".
                        cmdText = cmdText.Remove(cmdText.Length - 2) + ")";
                        DBActions.ExecuteNonQuery(con, cmdText, parms);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<string> GetOpenWorkOrderGUIDS(Entities.ITDB.ITDBConnection itCon)
        {
            try
            {
                List<string> retVal = new List<string>();
                using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.connectionString))
                {
                    con.Open();
                    // Runs with no parameters, and returns an empty list when no row is 'Open'.
                    using (DbDataReader reader = DBActions.ExecuteReader(con, "SELECT Merge_GUID FROM MLI WHERE WO_Status = 'Open'", new Dictionary<string, object>()))
                    {
                        while (reader.Read())
                        {
                            retVal.Add(reader["Merge_GUID"].ToString());
                        }
                    }
                }
                return retVal;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
