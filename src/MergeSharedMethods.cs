/*
 * Applies or discards logged field changes, and upgrades a database schema so it can hold that
 * log. SubmitLogItems writes either the new or the current value of each logged change into its
 * target table. It then stamps the matching Merge_Updates row with the review date and outcome.
 * ClearLogItems only deletes log rows. AddSyncFields opens a connection, creates Merge_Updates and
 * adds sync columns to a fixed set of tables, registering each column in T_Field. Inspection
 * tables also get status columns and a QC_Status combo list. The schema steps absorb most of their
 * own errors, so a rerun on an upgraded database passes over what already exists.
 */
using TalraRio.Entities.ITDB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace TalraRio
{
    public static class MergeSharedMethods
    {
        /// <summary>
        /// Each row in mergeRows must carry "Table Name", "Field Name", "Current Value", "New Value",
        /// "Merge_GUID" and "Update_ID". Approving writes New Value into the target table, rejecting
        /// writes Current Value back. All rows share one open connection and run without a
        /// transaction, so a failure partway leaves the earlier rows applied.
        /// </summary>
        public static void SubmitLogItems(IList<DataRowView> mergeRows, ITDBConnection itCon, bool approve)
        {
            try
            {
                DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString);
                
                using (con)
                {
                    DbCommand cmd;

                    con.Open();

                    foreach (DataRowView row in mergeRows)
                    {
                        // A new command for each row keeps one row's parameters from carrying into
                        // the next. GetMergeLogQuery adds @value and @guid to this command while
                        // it builds the text.
                        cmd = con.CreateCommand();
                        cmd.CommandText = GetMergeLogQuery(cmd, row, approve);

                        // The log row is stamped only when the target update changed at least one
                        // row. If no row carries that Merge_GUID, the log row keeps its old
                        // Update_Date and Update_Approved.
                        if (cmd.ExecuteNonQuery() > 0)
                        {
                            // The same command is reused, so the target update's parameters must
                            // be cleared before the log update's are added.
                            cmd.Parameters.Clear();
                            cmd.CommandText = "UPDATE Merge_Updates SET Update_Date = @date, Update_Approved = @approved WHERE Update_ID = @id";
                            // Parameters are added in the order they appear in the SQL text, which
                            // providers that bind by position rather than by name depend on. The
                            // date is sent as text in the current culture's format.
                            AddParameter(cmd, "@date", DateTime.Now.ToString());
                            // The approve flag is recorded on the log row with the review date.
                            AddParameter(cmd, "@approved", approve);
                            AddParameter(cmd, "@id", row["Update_ID"]);
                            cmd.ExecuteNonQuery();
                        }

                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void ClearLogItems(IList<DataRowView> mergeRows, ITDBConnection itCon)
        {
            try
            {
                DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString);

                using (con)
                {
                    DbCommand cmd;

                    con.Open();

                    // Only the Merge_Updates rows are deleted. The target tables keep whatever
                    // values they hold, so clearing neither approves nor reverts a change.
                    foreach (DataRowView row in mergeRows)
                    {
                        cmd = con.CreateCommand();
                        cmd.CommandText = "DELETE FROM Merge_Updates WHERE Update_ID = @id";
                        AddParameter(cmd, "@id", row["Update_ID"]);

                        cmd.ExecuteNonQuery();
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static string GetMergeLogQuery(DbCommand cmd, DataRowView row, bool approve)
        {
            try
            {
                // A column name can't be a parameter, so it is bracket-quoted instead, while the
                // value and GUID go in as parameters. Example: Field Name "Pipe Size" gives "SET
                // [Pipe Size] = @value".
                string updateSpotQuery = string.Format("SET {0} = @value",
                                                       QuoteIdentifier(row["Field Name"].ToString()));
                // The value is always sent as text, so the database converts it to the column's
                // type. A null cell becomes an empty string, not NULL.
                AddParameter(cmd, "@value", row[approve ? "New Value" : "Current Value"].ToString());

                string whereClause = "WHERE Merge_GUID = @guid";
                AddParameter(cmd, "@guid", row["Merge_GUID"].ToString());

                // Example: Table Name "MH" and Field Name "QC_Status" give "UPDATE [MH] SET
                // [QC_Status] = @value WHERE Merge_GUID = @guid". Every row in that table with the
                // GUID is updated.
                string query = string.Format("UPDATE {0} {1} {2}",
                                             QuoteIdentifier(row["Table Name"].ToString()),
                                             updateSpotQuery, 
                                             whereClause);

                return query;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static string QuoteIdentifier(string name)
        {
            // An empty or DBNull name cell throws here. That ends SubmitLogItems at this row, and
            // no later row is processed.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("Identifier name is empty.");

            // Closing brackets are doubled so the name can't end the quoted identifier early:
            // "a]b" becomes "[a]]b]".
            return "[" + name.Replace("]", "]]") + "]";
        }

        private static void AddParameter(DbCommand cmd, string name, object value)
        {
            DbParameter param = cmd.CreateParameter();
            param.ParameterName = name;
            // A null value is stored as DBNull.Value, the ADO.NET marker for a database NULL.
            param.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(param);
        }


        public static void AddSyncFields(string conString)
        {
            //This is a catch all procedure after the sync
            //system was packed with an update previously
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(conString))
            {
                try
                {
                    con.Open();
                    // The database type is read from the connection string itself. In this code it
                    // only decides the key column type of the new log table.
                    DBConnectionType dbType = DBConnectionFactory.GetConnectionType(conString);
                    //Create Merge_Updates Log Table
                    AddMergeUpdatesTable(con, dbType);
                    //Add new columns to applicable tables
                    AddColumns(con);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        private static void AddMergeUpdatesTable(DbConnection con, DBConnectionType conType)
        {
            try
            {
                DbCommand cmd = con.CreateCommand();

                // COUNTER is Access's auto-numbering type in place of IDENTITY. Every other
                // connection type gets INT PRIMARY KEY IDENTITY.
                string integerType = " INT PRIMARY KEY IDENTITY";

                //set the acces counter type
                if (conType == DBConnectionType.Access)
                    integerType = " COUNTER PRIMARY KEY";

                cmd.CommandText = string.Format("CREATE TABLE Merge_Updates (Update_ID {0}, Table_Name varchar(255), Table_ID integer, Merge_GUID varchar(40), Field_Name varchar(40), Current_Value varchar(255), New_Value varchar(255), Merge_Date datetime, Update_Action varchar(20), Update_Date datetime, Update_Approved bit);", integerType);
                // Any error is absorbed, not only an existing table. AddSyncFields therefore goes
                // on to add columns even if the table was not created.
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                //Do nothing, will fail if it already exists.
            }
        }

        private static void AddColumns(DbConnection con)
        {
            //Define table names
            List<string> tables = new List<string>() { "ML", "MLI", "MLO", "MH", "MHI", "MHO", "L", "LI", "LO", "Media" };

            string query = string.Empty;

            foreach (string table in tables)
            {
                //Merge_GUID
                query = string.Format("ALTER TABLE {0} ADD Merge_GUID varchar(36)", table);
                AddSyncUpdateColumn(con, query);
                // Registration runs whether or not ALTER TABLE succeeded. AddSyncUpdateTField
                // itself skips the insert when T_Field already lists the field.
                AddSyncUpdateTField(con, table, "Merge_GUID", 3, 36);

                //if inspection table, add other fields
                if (table.Substring(table.Length - 1, 1).ToLower() == "i")
                    AddWOColumns(con, table);
            }

            //Define list of certain Media Table fields
            query = "ALTER TABLE Media_Path ADD UNC_Path varchar(255)";
            // The three Media_Path columns are added once, outside the loop. Each is tried on its
            // own, so one failure doesn't block the others.
            AddSyncUpdateColumn(con, query);

            query = "ALTER TABLE Media_Path ADD Virtual_Path varchar(100)";
            AddSyncUpdateColumn(con, query);

            query = "ALTER TABLE Media_Path ADD S3Bucket varchar(100)";
            AddSyncUpdateColumn(con, query); 
        }

        private static void AddWOColumns(DbConnection con, string table)
        {
            string query = string.Empty;

            int id = 0;
            // One try covers all three columns. An exception from the combo inserts skips
            // WO_Status and Client_ID for this table, and no error reaches the caller.
            try
            {
                //QC_Status
                query = string.Format("ALTER TABLE {0} ADD QC_Status varchar(20)", table);
                AddSyncUpdateColumn(con, query);
                id = AddSyncUpdateTField(con, table, "QC_Status", 3 ,20);
                // id is positive only when a new T_Field row was inserted. So the QC_Status combo
                // group and its two codes are created the first time the field is registered, not
                // on later runs.
                if (id > 0)
                {
                    //Add combo group
                    query = "INSERT INTO T_Field_Combo_Group (ComboGroupName, ComboCannotDelete, Allow_Custom_Edit) VALUES ('QC_Status', 1, 0)";
                    // The returned group ID links both codes and the QC_Status T_Field row to this
                    // group.
                    int comboID = DBActions.ExecuteInsert(con, query, new Dictionary<string, object>());

                    query = string.Format("INSERT INTO T_Field_Combo_Code (Code, Combo_Description, T_Field_Combo_Group_ID, OrderNum, ComboAlias) VALUES ('N', 'Needs Reviewed', {0}, 1, 'Needs Reviewed')", comboID);
                    DBActions.ExecuteNonQuery(con, query, new Dictionary<string, object>());

                    query = string.Format("INSERT INTO T_Field_Combo_Code (Code, Combo_Description, T_Field_Combo_Group_ID, OrderNum, ComboAlias) VALUES ('R', 'Reviewed', {0}, 1, 'Reviewed')", comboID);
                    DBActions.ExecuteNonQuery(con, query, new Dictionary<string, object>());

                    //Change field to a combo box type
                    query = string.Format("UPDATE T_Field SET T_Field_Combo_Group_ID = {0} WHERE T_Field_ID = {1}", comboID, id);
                    DBActions.ExecuteNonQuery(con, query, new Dictionary<string, object>());
                }

                //WO_Status
                query = string.Format("ALTER TABLE {0} ADD WO_Status varchar(20)", table);
                AddSyncUpdateColumn(con, query);
                AddSyncUpdateTField(con, table, "WO_Status", 3, 20);

                //Client_ID
                query = string.Format("ALTER TABLE {0} ADD Client_ID varchar(50)", table);
                AddSyncUpdateColumn(con, query);
                AddSyncUpdateTField(con, table, "Client_ID", 3, 50);
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Returns false on any failure instead of throwing, for example when the column already
        /// exists. The callers here carry on either way.
        /// </summary>
        private static bool AddSyncUpdateColumn(DbConnection con, string query)
        {
            try
            {
                DbCommand cmd = con.CreateCommand();
                cmd.CommandText = query;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static int AddSyncUpdateTField(DbConnection con, string tableName, string fieldName, int typeID, int length)
        {
            try
            {
                int count = 0;

                Dictionary<string, object> paramList = new Dictionary<string, object>();
                paramList.Add("@table", tableName);
                paramList.Add("@field", fieldName);

                // Looks up an existing registration by table and field name. The same dictionary
                // is then extended for the insert, so @table and @field are bound once for both
                // queries.
                count = DBActions.ExecuteScalar(con, "SELECT Count(*) FROM T_Field WHERE Table_Name = @table AND Field_Name = @field", paramList);

                if (count == 0)
                {
                    int order = GetTFieldNextOrder(con, tableName);

                    paramList.Add("@alias", fieldName);
                    paramList.Add("@order", order);
                    paramList.Add("@type", typeID);
                    paramList.Add("@length", length);

                    string query = "INSERT INTO T_Field (Mode_ID, Table_Name, Field_Name, Field_Alias, Order_Num, Type_ID, Length, Alignment, IsVisible, Advanced_Required, Allow_QuickFill, Custom_Required, Read_Only, Standard_Required, System_Entry) VALUES (1, @table, @field, @alias, @order, @type, @length, 0, 0, 0, 0, 0, 0, 0, 0)";

                    // Returns the new T_Field ID. A return of 0 covers both an already registered
                    // field and any failure.
                    return DBActions.ExecuteInsert(con, query, paramList);
                }
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }

        }

        private static int GetTFieldNextOrder(DbConnection con, string tableName)
        {
            try
            {
                Dictionary<string, object> paramList = new Dictionary<string, object>();
                paramList.Add("@table", tableName);

                // Rows come back highest Order_Num first, so the scalar read is the current
                // maximum and the new field goes one past it: orders 3, 7 and 12 give 13. An error
                // here is rethrown, and AddSyncUpdateTField turns it into a 0 return.
                return DBActions.ExecuteScalar(con, "SELECT Order_Num FROM T_Field WHERE Table_Name = @table ORDER BY Order_Num DESC", paramList) + 1;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
