using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Text;
using System.Data.OleDb;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.Data.Sql;
using TalraRio.Entities.ITDB;
using ViewIT = TalraRio.Entities.ViewIT;

namespace TalraRio
{
    /// <summary>
    /// Holds no fields, so each call depends only on its arguments and the database, and one
    /// instance can be reused across calls.
    /// </summary>
    public class ITDBMethods
    {
        #region Core methods

        /// <summary>
        /// Each dictionary in searchCriteria is one AND group, and the groups are joined with OR.
        /// The three-argument GetAssetTable always asks for aliased, visible-only columns, and the
        /// result is keyed on SYS_PK.
        /// </summary>
        public DataTable GetAssetRecords(List<Dictionary<string, string>> searchCriteria, ITDBConnection itCon, ViewIT.ITAssetType assetType)
        {
            try
            {
                return GetAssetTable(searchCriteria, itCon, assetType);
            }
            catch (Exception)
            {
                // The catch rethrows with a bare throw, so callers receive the original exception
                // with its stack trace intact; the same pattern recurs throughout the class.
                throw;
            }
        }

        public DataTable GetAssetDetails(int assetID, ITDBConnection itCon, ViewIT.ITAssetType assetType)
        {
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString))
            {
                try
                {
                    con.Open();

                    DbCommand command = con.CreateCommand();
                    // The enum name serves as both table name and column prefix. For MH this reads
                    // MH joined to MHI on MH_ID, filtered to one asset, giving one row per
                    // inspection with the newest first. Because of the INNER JOIN, an asset with
                    // no inspections yields an empty table.
                    command.CommandText = string.Format("SELECT {0}.{0}_ID AS 'SYS_PK', {0}I_ID AS 'SYS_FK', {0}_Name AS 'SYS_Asset_Name', {0}I.Inspection_Date AS 'SYS_Inspection_Date' FROM {0} INNER JOIN {0}I ON {0}.{0}_ID = {0}I.{0}_ID WHERE {0}.{0}_ID = @PK ORDER BY {0}I.Inspection_Date DESC", assetType.ToString());
                    DbParameter param = command.CreateParameter();
                    param.ParameterName = "@PK";
                    param.Value = assetID;
                    command.Parameters.Add(param);

                    DbDataAdapter adapter = DBConnectionFactory.CreateDBAdapter(itCon.dbType);
                    adapter.SelectCommand = command;

                    DataTable dt = new DataTable(assetType.ToString());
                    // Fill runs the command on the already open connection and leaves it open; the
                    // using block closes it when the method returns.
                    adapter.Fill(dt);

                    return dt;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public DataTable GetInspectionRecords(int assetID, ITDBConnection itCon, ViewIT.ITAssetType assetType)
        {
            try
            {
                // For MH this asks GetInspObsTable for the MHI rows whose MH_ID equals assetID.
                // Because inspection tables carry SYS_Inspection_Date, GetInspObsQuery picks its
                // ORDER BY from that.
                return GetInspObsTable(assetType.ToString() + "I", assetType.ToString() + "_ID", itCon, assetID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DataSet GetAssetWithInspection(string mergeGUID, ITDBConnection itCon, ViewIT.ITAssetType assetType)
        {
            try
            {
                // Convenience overload with aliased, visible-only columns and virtualMediaPath
                // false, the same defaults the other short overloads pass on.
                return GetAssetWithInspection(mergeGUID, itCon, assetType, true, false);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DataSet GetAssetWithInspection(string mergeGUID, ITDBConnection itCon, ViewIT.ITAssetType assetType, bool aliasFields)
        {
            try
            {
                return GetAssetWithInspection(mergeGUID, itCon, assetType, aliasFields, false);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DataSet GetAssetWithInspection(string mergeGUID, ITDBConnection itCon, ViewIT.ITAssetType assetType, bool aliasFields, bool virtualMediaPath)
        {
            try
            {
                // Resolves the merge GUID to an inspection ID in the asset type's inspection table
                // first. A result of 0 is treated as no match, so this overload returns null
                // instead of a DataSet, while the int overloads go straight to the queries.
                int inspID = GetInspID(assetType, mergeGUID, itCon);
                if (inspID == 0)
                   return null;

               return GetAssetWithInspection(inspID, itCon, assetType, aliasFields, virtualMediaPath);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DataSet GetAssetWithInspection(int inspID, ITDBConnection itCon, ViewIT.ITAssetType assetType)
        {
            try
            {
                // Defaults aliasFields to true; the overload it calls then sets virtualMediaPath
                // to false.
                return GetAssetWithInspection(inspID, itCon, assetType, true);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DataSet GetAssetWithInspection(int inspID, ITDBConnection itCon, ViewIT.ITAssetType assetType, bool aliasFields)
        {
            try
            {
                return GetAssetWithInspection(inspID, itCon, assetType, aliasFields, false);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a DataSet with five tables named insp_media, obs, obs_media, insp and asset, each
        /// read over its own connection. The steps run in this order because later ones read
        /// earlier results: observation media needs the SYS_PK values of the obs table, and the
        /// asset lookup needs the SYS_FK of the first insp row.
        /// </summary>
        public DataSet GetAssetWithInspection(int inspID, ITDBConnection itCon, ViewIT.ITAssetType assetType, bool aliasFields, bool virtualMediaPath)
        {
            try
            {
                DataSet innerInfo = new DataSet();

                // Get media related to the inspection
                List<int> inspPKs = new List<int>();
                inspPKs.Add(inspID);
                // For MH this reads MHI_Media rows for the single inspection ID, so SYS_PK in
                // insp_media holds the inspection ID, not a media ID.
                DataTable mediaInsp = GetMediaTable(assetType.ToString() + "I", itCon, inspPKs, virtualMediaPath);
                mediaInsp.TableName = "insp_media";
                innerInfo.Tables.Add(mediaInsp);

                // Get observations related to the inspection
                DataTable dataObs = GetObservationTable(inspID, itCon, assetType);
                // GetObservationTable uses a fixed column list rather than T_Field, so obs has the
                // same columns whatever aliasFields is.
                dataObs.TableName = "obs";
                innerInfo.Tables.Add(dataObs);

                // Get media related to all the observations
                List<int> pks = new List<int>();
                // Must run after obs is added, because it reads the table by name; duplicate
                // observation IDs collapse to one key.
                pks = GetPks(innerInfo.Tables["obs"]);
                DataTable dataObsMedia = GetMediaTable(assetType.ToString() + "O", itCon, pks, virtualMediaPath);
                dataObsMedia.TableName = "obs_media";
                innerInfo.Tables.Add(dataObsMedia);

                // Get the inspection
                List<Dictionary<string, string>> whereInsp = new List<Dictionary<string, string>>();
                Dictionary<string, string> fieldConditionInsp = new Dictionary<string, string>();
                fieldConditionInsp.Add(assetType.ToString() + "I_ID", inspID.ToString());
                whereInsp.Add(fieldConditionInsp);
                // GetInspectionTable names its table insp, which is how the asset step below finds
                // it, so it must be added first.
                innerInfo.Tables.Add(GetInspectionTable(whereInsp, itCon, assetType, aliasFields));

                // Get the asset
                List<Dictionary<string, string>> whereAsset = new List<Dictionary<string, string>>();
                Dictionary<string, string> fieldConditionAsset = new Dictionary<string, string>();
                // SYS_FK comes from AddSystemFields and is the parent asset ID; for example, an
                // MHI row with MH_ID 42 yields the criterion MH_ID = 42. If the inspection ID
                // matched no row, Rows[0] throws IndexOutOfRangeException before the asset is
                // read.
                fieldConditionAsset.Add(assetType.ToString() + "_ID", innerInfo.Tables["insp"].Rows[0]["SYS_FK"].ToString());
                whereAsset.Add(fieldConditionAsset);
                DataTable dataAsset = GetAssetTable(whereAsset, itCon, assetType, aliasFields);
                dataAsset.TableName = "asset";
                innerInfo.Tables.Add(dataAsset);

                return innerInfo;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DataTable GetOpenManholeAsset(int assetID, ITDBConnection itCon, ViewIT.ITAssetType assetType, bool aliasFields)
        {
            try
            {
                List<Dictionary<string, string>> whereClause = new List<Dictionary<string, string>>();
                Dictionary<string, string> fieldCondition = new Dictionary<string, string>();
                fieldCondition.Add(assetType + "_ID", assetID.ToString());
                whereClause.Add(fieldCondition);

                return GetAssetTable(whereClause, itCon, assetType, aliasFields);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike GetAssetWithInspection, this reads observations through T_Field with aliased
        /// visible columns, returns no insp or asset table, and adds a FriendlyID table. Media is
        /// always read with virtualMediaPath false.
        /// </summary>
        public DataSet GetInspection(int inspID, ITDBConnection itCon, ViewIT.ITAssetType assetType)
        {
            try
            {
                DataSet innerInfo = new DataSet();

                // Get media related to the inspection
                List<int> inspPKs = new List<int>();
                inspPKs.Add(inspID);
                DataTable mediaInsp = GetMediaTable(assetType.ToString() + "I", itCon, inspPKs, false);
                mediaInsp.TableName = "insp_media";
                innerInfo.Tables.Add(mediaInsp);

                // Get observations related to the inspection
                DataTable dataObs = GetInspObsTable(assetType.ToString() + "O", assetType.ToString() + "I_ID", itCon, inspID);
                // GetInspObsTable names its table after the observation table, so it is renamed to
                // obs for GetPks and for callers.
                dataObs.TableName = "obs";
                innerInfo.Tables.Add(dataObs);

                // Get media related to all the observations
                List<int> pks = new List<int>();
                pks = GetPks(innerInfo.Tables["obs"]);
                DataTable dataObsMedia = GetMediaTable(assetType.ToString() + "O", itCon, pks, false);
                dataObsMedia.TableName = "obs_media";
                innerInfo.Tables.Add(dataObsMedia);

                // Insert the friendly IDs to link the above tables
                DataTable friendlyID = GetFriendlyIDTable();
                // The asset table name selects its name fields, and the inspection table name
                // falls to the default field set; both calls append to the same table.
                PopulateFriendlyIDFields(itCon, assetType.ToString(), friendlyID);
                PopulateFriendlyIDFields(itCon, assetType.ToString() + "I", friendlyID);
                innerInfo.Tables.Add(friendlyID);

                return innerInfo;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Support methods

        /// <summary>
        /// Defaults to aliased, visible-only columns.
        /// </summary>
        private string GetAssetQuery(string tableName, DbConnection con, List<Dictionary<string, string>> searchCriteria)
        {
            return GetAssetQuery(tableName, con, searchCriteria, true);
        }

        /// <summary>
        /// Produces a SELECT whose column list comes from T_Field rows for tableName in Order_Num
        /// order, followed by the SYS_ system columns, the FROM clause and an optional WHERE. It
        /// runs a reader on the caller's connection, which must already be open. Criteria values
        /// never enter the text; only keys and group indexes form parameter names.
        /// </summary>
        private string GetAssetQuery(string tableName, DbConnection con, List<Dictionary<string, string>> searchCriteria, bool aliasFields)
        {
            // Start building the sql string
            StringBuilder sb = new StringBuilder("SELECT ");
            string sql;

            DbCommand command = con.CreateCommand();
            // Set the query to retrieve the required column set
            if (!aliasFields)
            {
                // With aliasFields false every T_Field row for the table is used; with true only
                // rows whose IsVisible is nonzero, so the two modes can return different column
                // sets.
                sql = string.Format("SELECT * FROM T_Field WHERE Table_Name = '{0}' ORDER BY Order_Num", tableName);
            }
            else
            {
                sql = string.Format("SELECT * FROM T_Field WHERE Table_Name = '{0}' AND IsVisible <> 0 ORDER BY Order_Num", tableName);
            }
            command.CommandText = sql;

            // Put the columns into the building sql string
            DbDataReader fieldReader = command.ExecuteReader();
            while (fieldReader.Read())
            {
                // The table's own ID column is left out here because AddSystemFields adds it as
                // SYS_PK. The comparison ignores case, so MH_ID, mh_id and Mh_Id are all skipped
                // for MH.
                if (fieldReader["Field_Name"].ToString().ToLower() != tableName.ToLower() + "_id")
                {
                    // Aliases are bracket-quoted with dots removed, so an alias such as Ref. No
                    // becomes the column [Ref No]. Each entry ends in a comma so the system
                    // columns can follow directly.
                    if (aliasFields)
                        sb.Append(fieldReader["Field_Name"].ToString() + " AS [" + fieldReader["Field_Alias"].ToString().Replace(".", null) + "], ");
                    else
                        sb.Append(fieldReader["Field_Name"].ToString() + ", ");
                }
            }
            // The reader is closed before returning because the caller runs its main query on the
            // same connection, and an open reader would block a second command on providers that
            // allow only one active reader per connection.
            fieldReader.Close();
            fieldReader.Dispose();

            // Append the 'SYS' fields
            AddSystemFields(sb, tableName);

            // Append the source table name
            sb.Append(string.Format(" FROM {0} ", tableName));

            // Check the search criteria have any entries in them
            if (searchCriteria.Count > 0 && searchCriteria[0].Count > 0)
            {
                // Example: criteria [{MH_ID: 5}, {MH_Name: A, Street: B}] produce WHERE MH_ID =
                // @MH_ID0 OR MH_Name = @MH_Name1 AND Street = @Street1. No brackets are needed
                // because SQL binds AND before OR. Only the first dictionary is checked for
                // entries, and an empty list gives no WHERE at all.
                sb.Append("WHERE ");
                // Cols is just there to track how many cols were added and then to close bracketed criteria
                int i = 0;
                int j = 0;
                foreach (Dictionary<string, string> dic in searchCriteria)
                {
                    // If there is more than one item, match with an OR, else carry on
                    if (i != 0 && i <= searchCriteria.Count - 1)
                        sb.Append(" OR ");
                    // Loop through the dictionary and place the column name with the @ symbol and the column name as a value
                    foreach (KeyValuePair<string, string> where in dic)
                    {
                        // The suffix is the group index i, so the same field can appear in several
                        // groups without a name clash; GetAssetTable and GetInspectionTable must
                        // number their parameters the same way.
                        sb.Append(string.Format("{0} = @{0}{1}", where.Key, i));
                        // If this is not the last column, add an AND
                        if (j != dic.Count - 1)
                            sb.Append(" AND ");
                        // Increment the counter
                        j++;
                    }
                    // Increment the dictionary counter and reset the cols counter
                    i++;
                    // j is reset so the AND test compares against the next dictionary's count.
                    j = 0;
                }
            }
            return sb.ToString();
        }

        private DataTable GetAssetTable(List<Dictionary<string, string>> searchCriteria, ITDBConnection itCon, ViewIT.ITAssetType assetType)
        {
            try
            {
                return GetAssetTable(searchCriteria, itCon, assetType, true);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens a connection, builds the asset query from T_Field, binds one parameter per
        /// criterion and fills a table named after the asset type, keyed on SYS_PK.
        /// </summary>
        private DataTable GetAssetTable(List<Dictionary<string, string>> searchCriteria, ITDBConnection itCon, ViewIT.ITAssetType assetType, bool aliasFields)
        {
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString))
            {
                try
                {
                    con.Open();

                    // Get the built query
                    string sql = GetAssetQuery(assetType.ToString(), con, searchCriteria, aliasFields);

                    // Create a basic command for the built query
                    DbCommand command = con.CreateCommand();
                    command.CommandText = sql;

                    // Add parameters to the command for each filter
                    int i = 0;
                    foreach (Dictionary<string, string> dic in searchCriteria)
                    {
                        foreach (KeyValuePair<string, string> where in dic)
                        {
                            DbParameter param = command.CreateParameter();
                            // Must produce the same names GetAssetQuery wrote, @ plus key plus
                            // group index, such as @MH_Name1; values are bound as strings.
                            param.ParameterName = "@" + where.Key + i;
                            param.Value = where.Value;
                            command.Parameters.Add(param);
                        }
                        i++;
                    }

                    // Create an adapter for the command to populate into the dataTable
                    DbDataAdapter adapter = DBConnectionFactory.CreateDBAdapter(itCon.dbType);
                    adapter.SelectCommand = command;

                    // Populate the datatable from the db
                    DataTable dt = new DataTable(assetType.ToString());
                    adapter.Fill(dt);

                    // Set the assets unique ID as the primary key
                    DataColumn[] keys = new DataColumn[1];
                    // Setting the primary key enables Rows.Find by SYS_PK, and it throws if the
                    // query returned duplicate SYS_PK values.
                    keys[0] = dt.Columns["SYS_PK"];
                    dt.PrimaryKey = keys;

                    // Remove any apostrophes around the column aliases
                    FixFieldAliases(dt);

                    // Return the datatable
                    return dt;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        private DataTable GetInspectionTable(List<Dictionary<string, string>> searchCriteria, ITDBConnection itCon, ViewIT.ITAssetType assetType)
        {
            try
            {
                return GetInspectionTable(searchCriteria, itCon, assetType, true);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow as GetAssetTable, run against the inspection table (asset type plus I). The
        /// result is always named insp, which is the name GetAssetWithInspection looks it up by,
        /// and no primary key is set.
        /// </summary>
        private DataTable GetInspectionTable(List<Dictionary<string, string>> searchCriteria, ITDBConnection itCon, ViewIT.ITAssetType assetType, bool aliasFields)
        {
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString))
            {
                try
                {
                    con.Open();

                    // Create an inspection query
                    string sql = GetAssetQuery(assetType.ToString() + "I", con, searchCriteria, aliasFields);

                    // Create a basic command for the built query
                    DbCommand command = con.CreateCommand();
                    command.CommandText = sql;

                    // Add parameters to the command for each filter
                    int i = 0;
                    foreach (Dictionary<string, string> dic in searchCriteria)
                    {
                        foreach (KeyValuePair<string, string> where in dic)
                        {
                            DbParameter param = command.CreateParameter();
                            param.ParameterName = "@" + where.Key + i;
                            param.Value = where.Value;
                            command.Parameters.Add(param);
                        }
                        i++;
                    }

                    // Create an adapter for the command to populate into the dataTable
                    DbDataAdapter adapter = DBConnectionFactory.CreateDBAdapter(itCon.dbType);
                    adapter.SelectCommand = command;

                    // Populate the datatable from the db
                    DataTable dt = new DataTable("insp");
                    adapter.Fill(dt);

                    // Remove any apostrophes around the column aliases
                    FixFieldAliases(dt);

                    // Return the datatable
                    return dt;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        private DataTable GetObservationTable(int inspID, ITDBConnection itCon, ViewIT.ITAssetType assetType)
        {
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString))
            {
                try
                {
                    con.Open();

                    string sql;

                    // Only MH adds connection columns, by left-joining MHC on Connection_Name, so
                    // an observation without a matching connection keeps its row with a null
                    // MHC.Asset_Name. The MHO and MHC names are written literally, which holds
                    // because this branch runs only for MH.
                    if (assetType == ViewIT.ITAssetType.MH)
                    {
                        // Build a considerably different MH observation query due to the columns required by the web master form.
                        sql = string.Format("SELECT {0}O_ID AS [SYS_PK], Distance, Code, Observation_Text AS [Description], Value_1st_Dimension AS [1st Dim], Value_2nd_Dimension AS [2nd Dim], Value_Percent AS [Percent], Joint, Clock_From AS [From], Clock_To AS [To], Grade, Remarks, Continuous, Pipe_Number, Clock_Position, Direction, Material, Pipe_Height, Rim_To_Invert, Pipe_Shape, Pipe_Seal_Condition, Pipe_Special_Condition, Remark, MHC.Asset_Name FROM {0}O LEFT JOIN MHC ON MHO.Connection_Name = MHC.Asset_Name WHERE {0}I_ID = @FK ORDER BY Distance, {0}O_ID", assetType.ToString());
                    }
                    else
                    {
                        // Build a regular observation query
                        sql = string.Format("SELECT {0}O_ID AS [SYS_PK], Distance, Code, Observation_Text AS [Description], Value_1st_Dimension AS [1st Dim], Value_2nd_Dimension AS [2nd Dim], Value_Percent AS [Percent], Joint, Clock_From AS [From], Clock_To AS [To], Grade, Remarks, Continuous FROM {0}O WHERE {0}I_ID = @FK ORDER BY Distance, {0}O_ID", assetType.ToString());
                    }

                    // Create a basic command for the built query
                    DbCommand command = con.CreateCommand();
                    command.CommandText = sql;

                    // Add parameter for FK into the command 
                    DbParameter param = command.CreateParameter();
                    param.ParameterName = "@FK";
                    // @FK is the inspection ID. Both queries filter the observation table on its
                    // inspection foreign key and sort by Distance, then by observation ID, which
                    // keeps rows at equal distance in a fixed order.
                    param.Value = inspID;
                    command.Parameters.Add(param);

                    // Create an adapter for the command to populate into the dataTable
                    DbDataAdapter adapter = DBConnectionFactory.CreateDBAdapter(itCon.dbType);
                    adapter.SelectCommand = command;

                    // Populate the datatable from the db
                    DataTable dt = new DataTable("obs");
                    adapter.Fill(dt);

                    // Trims quotes from any alias the provider returned quoted, as the other
                    // readers do.
                    FixFieldAliases(dt);

                    return dt;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        // Gets the primary keys from a given table's data
        private List<int> GetPks(DataTable dt)
        {
            // Collects distinct SYS_PK values in row order. The cast requires SYS_PK to be an
            // Int32 column, and an empty table yields an empty list.
            List<int> keys = new List<int>();
            foreach (DataRow dr in dt.Rows)
            {
                // There could be multiple observations with media attached to them, so PK needs to be distinct
                if (!keys.Contains((int)dr["SYS_PK"]))
                    keys.Add((int)dr["SYS_PK"]);
            }
            return keys;
        }

        private string GetInspObsQuery(string tableName, string fkey, DbConnection con, List<int> searchCriteria)
        {
            return GetInspObsQuery(tableName, fkey, con, searchCriteria, true);
        }

        /// <summary>
        /// Same column building as GetAssetQuery, but it filters on one foreign key column with an
        /// IN list of integers written straight into the text, and always ends with an ORDER BY.
        /// </summary>
        private string GetInspObsQuery(string tableName, string fkey, DbConnection con, List<int> searchCriteria, bool aliasFields)
        {
            // Start building the sql string
            StringBuilder sb = new StringBuilder("SELECT ");
            string sql;

            DbCommand command = con.CreateCommand();
            // Set the query to retrieve the required column set
            if (!aliasFields)
            {
                sql = string.Format("SELECT * FROM T_Field WHERE Table_Name = '{0}' ORDER BY Order_Num", tableName);
            }
            else
            {
                sql = string.Format("SELECT * FROM T_Field WHERE Table_Name = '{0}' AND IsVisible <> 0 ORDER BY Order_Num", tableName);
            }
            command.CommandText = sql;

            // Put the columns into the building sql string
            DbDataReader fieldReader = command.ExecuteReader();
            while (fieldReader.Read())
            {
                if (fieldReader["Field_Name"].ToString().ToLower() != tableName.ToLower() + "_id")
                {
                    if (aliasFields)
                        sb.Append(fieldReader["Field_Name"].ToString() + " AS [" + fieldReader["Field_Alias"].ToString().Replace(".", null) + "], ");
                    else
                        sb.Append(fieldReader["Field_Name"].ToString() + ", ");
                }
            }
            fieldReader.Close();
            fieldReader.Dispose();

            // Append the 'SYS' fields
            AddSystemFields(sb, tableName);

            // Append the source table name
            sb.Append(string.Format(" FROM {0} ", tableName));

            // Check the search criteria have any entries in them
            if (searchCriteria.Count > 0)
            {
                // Example: tableName MHI, fkey MH_ID and keys [12, 15] give WHERE MH_ID IN (12,
                // 15); an empty list omits the WHERE.
                sb.Append(string.Format("WHERE {0} IN (", fkey));

                // Tracks how many keys were added so the last one gets no separator
                int i = 0;

                // Loop through the foreign keys and append each to the IN list
                foreach (int fk in searchCriteria)
                {
                    sb.Append(fk);
                    // If this is not the last key, add a comma
                    if (i != searchCriteria.Count - 1)
                        sb.Append(", ");
                    // Increment the counter
                    i++;
                }
                sb.Append(") ");
            }

            // The presence of SYS_Inspection_Date, which AddSystemFields writes only for
            // inspection tables, chooses the second sort term; other tables get SYS_Distance.
            if (sb.ToString().Contains("SYS_Inspection_Date"))
            {
                sb.Append(string.Format("ORDER BY {0}, {1}", fkey, "'SYS_Inspection_Date'"));

            }
            else
            {
                sb.Append(string.Format("ORDER BY {0}, {1}", fkey, "'SYS_Distance'"));
            }

            return sb.ToString();
        }

        private DataTable GetInspObsTable(string tableName, string fKeyName, ITDBConnection itCon, int fKey)
        {
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString))
            {
                try
                {
                    con.Open();

                    // Get the build query
                    List<int> fKeys = new List<int>();
                    // Wraps the single key so the IN-list builder can be reused; the resulting
                    // table takes tableName, such as MHI, as its name.
                    fKeys.Add(fKey);
                    string sql = GetInspObsQuery(tableName, fKeyName, con, fKeys);

                    // Create a basic command for the built query
                    DbCommand command = con.CreateCommand();
                    command.CommandText = sql;

                    // Create an adapter for the command to populate into the dataTable
                    DbDataAdapter adapter = DBConnectionFactory.CreateDBAdapter(itCon.dbType);
                    adapter.SelectCommand = command;

                    // Populate the datatable from the db
                    DataTable dt = new DataTable(tableName);
                    adapter.Fill(dt);

                    // Set the assets unique ID as the primary key
                    DataColumn[] keys = new DataColumn[1];
                    keys[0] = dt.Columns["SYS_PK"];
                    dt.PrimaryKey = keys;

                    FixFieldAliases(dt);

                    return dt;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Joins the record-to-media link table with Media and Media_Path. SYS_PK is the owning
        /// record's ID, so one record with three files gives three rows sharing a SYS_PK.
        /// </summary>
        private string GetMediaQuery(string tableName, List<int> tablePks, bool virtualMediaPath)
        {
            string tableNameMedia = tableName + "_Media";

            StringBuilder query = new StringBuilder();
            query.Append(string.Format("SELECT {0}_ID AS 'SYS_PK', Media.Media_ID, Media_Path.*, File_Path, File_Name, File_Type", tableName));

            // For tableName MHO this reads FROM (MHO_Media INNER JOIN Media ...) INNER JOIN
            // Media_Path. Nesting the first join in brackets is the form Access SQL requires when
            // a query has more than one join.
            query.Append(string.Format(" FROM ({0} INNER JOIN Media ON {0}.Media_ID = Media.Media_ID) INNER JOIN Media_Path ON Media.Media_Path_ID = Media_Path.Media_Path_ID", tableNameMedia));

            // Where clause
            if (tablePks.Count > 0)
            {
                // The IN list holds integers from the caller; for example, [3, 8] with MHO gives
                // WHERE MHO_ID IN (3, 8).
                query.Append(string.Format(" WHERE {0}_ID IN (", tableName));

                // Tracks how many keys were added so the last one gets no separator
                int i = 0;
                foreach (int pk in tablePks)
                {
                    query.Append(pk);
                    // If this is not the last key, add a comma
                    if (i != tablePks.Count - 1)
                        query.Append(", ");
                    // Increment the counter
                    i++;
                }
                query.Append(")");
            }

            return query.ToString();
        }

        /// <summary>
        /// Opens its own connection and fills a table named after tableName; callers rename it to
        /// insp_media or obs_media.
        /// </summary>
        private DataTable GetMediaTable(string tableName, ITDBConnection itCon, List<int> tablePks, bool virtualMediaPath)
        {
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString))
            {
                try
                {
                    con.Open();

                    // Get the purpose built query
                    string sql = GetMediaQuery(tableName, tablePks, virtualMediaPath);

                    // Create a basic command for the built query
                    DbCommand command = con.CreateCommand();
                    command.CommandText = sql;

                    // Create an adapter for the command to populate into the dataTable
                    DbDataAdapter adapter = DBConnectionFactory.CreateDBAdapter(itCon.dbType);
                    adapter.SelectCommand = command;

                    // Populate the datatable from the db
                    DataTable dt = new DataTable(tableName);
                    adapter.Fill(dt);

                    FixFieldAliases(dt);

                    return dt;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Appends one row to dt for each matching T_Field entry, with Field_Name prefixed SYS_ and
        /// Order_Num renumbered from 1 in T_Field order. dt must already have the four FriendlyID
        /// columns.
        /// </summary>
        private static void PopulateFriendlyIDFields(ITDBConnection itCon, string tableName, DataTable dt)
        {
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString))
            {
                try
                {
                    con.Open();

                    string fieldsToFind;

                    // Matching uses the lowercased name, so MH and mh both select MH_Name. Any
                    // other name, including inspection tables like MHI, falls to the inspection
                    // field set.
                    switch (tableName.ToLower())
                    {
                        case "ml":
                            fieldsToFind = "'ML_Name', 'US_MH', 'DS_MH'";
                            break;
                        case "mh":
                            fieldsToFind = "'MH_Name'";
                            break;
                        case "l":
                            fieldsToFind = "'L_Name'";
                            break;
                        default:
                            fieldsToFind = "'Inspection_Date', 'Reason_of_Inspection', 'Inspected_Length'";
                            break;
                    }

                    DbCommand command = con.CreateCommand();
                    command.CommandText = string.Format("SELECT Field_Name, Field_Alias FROM T_Field WHERE Table_Name = '{0}' AND Field_Name IN ({1}) ORDER BY Order_Num", tableName, fieldsToFind);
                    DbDataReader reader = command.ExecuteReader();
                    try
                    {
                        // Order_Num restarts at 1 on each call, so rows added for different tables
                        // are told apart by Table_Name rather than by number.
                        int i = 1;
                        while (reader.Read())
                        {
                            DataRow row = dt.NewRow();
                            row["Order_Num"] = i;
                            row["Field_Name"] = "SYS_" + reader["Field_Name"].ToString();
                            row["Field_Alias"] = reader["Field_Alias"].ToString();
                            row["Table_Name"] = tableName;
                            dt.Rows.Add(row);
                            i++;
                        }
                    }
                    finally
                    {
                        if (reader != null)
                        {
                            reader.Dispose();
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        private DataTable GetFriendlyIDTable()
        {
            // Defines the Order_Num, Table_Name, Field_Name and Field_Alias columns that
            // PopulateFriendlyIDFields writes by name.
            return new DataTable("FriendlyID") { Columns = { new DataColumn("Order_Num", Type.GetType("System.Int32")), new DataColumn("Table_Name", Type.GetType("System.String")), new DataColumn("Field_Name", Type.GetType("System.String")), new DataColumn("Field_Alias", Type.GetType("System.String")) } };
        }

        /// <summary>
        /// Trim removes only leading and trailing apostrophes, so a column returned as 'SYS_PK'
        /// becomes SYS_PK while an inner apostrophe stays. Later lookups such as Rows[0]["SYS_FK"]
        /// and GetPks use the trimmed names.
        /// </summary>
        private static void FixFieldAliases(DataTable dt)
        {
            foreach (DataColumn col in dt.Columns)
            {
                col.ColumnName = col.ColumnName.Trim('\'');
            }
        }

        /// <summary>
        /// Appends the SYS_ columns for nine known tables. Asset tables give SYS_PK and name
        /// fields, inspection tables add SYS_FK as the parent asset ID, and observation tables add
        /// SYS_FK as the parent inspection ID. A table outside the list appends nothing.
        /// </summary>
        private void AddSystemFields(StringBuilder query, string tableName)
        {
            switch (tableName.ToLower())
            {
                case "ml":
                    query.Append("ML_ID AS 'SYS_PK', ML_Name AS 'SYS_Asset_Name', US_MH AS 'SYS_US_MH', DS_MH AS 'SYS_DS_MH', Street AS 'SYS_Street'");
                    break;
                case "mli":
                    query.Append("ML_ID AS 'SYS_FK', MLI_ID AS 'SYS_PK', Inspection_Date AS 'SYS_Inspection_Date', Reason_of_Inspection As 'SYS_Reason_of_Inspection', Inspected_Length AS 'SYS_Inspected_Length'");
                    break;
                case "mlo":
                    query.Append("MLI_ID AS 'SYS_FK', MLO_ID AS 'SYS_PK', Distance AS 'SYS_Distance', Digital_Time as 'SYS_Time', Status as 'SYS_Status'");
                    break;
                case "mh":
                    query.Append("MH_ID AS 'SYS_PK', MH_Name AS 'SYS_Asset_Name', Street as 'SYS_Street'");
                    break;
                case "mhi":
                    query.Append("MH_ID AS 'SYS_FK', MHI_ID AS 'SYS_PK', Inspection_Date AS 'SYS_Inspection_Date', Reason_of_Inspection As 'SYS_Reason_of_Inspection'");
                    break;
                case "mho":
                    query.Append("MHI_ID AS 'SYS_FK', MHO_ID AS 'SYS_PK', Distance AS 'SYS_Distance', Digital_Time as 'SYS_Time', Status as 'SYS_Status'");
                    break;
                case "l":
                    query.Append("L_ID AS 'SYS_PK', L_Name AS 'SYS_Asset_Name', ML_Name AS 'SYS_Attached_Asset', Upstream_MH AS 'SYS_Attached_US', Downstream_MH AS 'SYS_Attached_DS', Street AS 'SYS_Street'");
                    break;
                case "li":
                    query.Append("L_ID AS 'SYS_FK', LI_ID AS 'SYS_PK', Inspection_Date AS 'SYS_Inspection_Date', Reason_of_Inspection As 'SYS_Reason_of_Inspection', Inspected_Length AS 'SYS_Inspected_Length'");
                    break;
                case "lo":
                    query.Append("LI_ID AS 'SYS_FK', LO_ID AS 'SYS_PK', Distance AS 'SYS_Distance', Digital_Time as 'SYS_Time', Status as 'SYS_Status'");
                    break;
            }
        }

        /// <summary>
        /// Derives the parent prefix by dropping the last character and picks the sort by that
        /// character, lowercased: MHI gives ORDER BY SYS_MH_ID, SYS_Inspection_Date, and MHO gives
        /// ORDER BY SYS_MHI_ID, SYS_Distance. Any other final character appends nothing, and an
        /// empty name makes Substring throw.
        /// </summary>
        private void AddOrderClause(StringBuilder query, string tableName)
        {
            string asset = tableName.Substring(0, tableName.Length - 1);

            switch (tableName.ToLower().Substring(tableName.Length - 1, 1))
            {

                case "i":
                    query.Append(string.Format(" ORDER BY SYS_{0}_ID, SYS_Inspection_Date", asset));
                    break;
                case "o":
                    query.Append(string.Format(" ORDER BY SYS_{0}I_ID, SYS_Distance", asset));
                    break;
            }
        }

        /// <summary>
        /// Expects a DataSet with insp_media and obs_media tables, as built by
        /// GetAssetWithInspection or GetInspection; a missing table makes the lookup return null
        /// and the call throw NullReferenceException. It adds UNC_Path once and fills every media
        /// row with the folder of itCon.dbName, so C:\Data\site.mdb gives C:\Data; repeat calls
        /// overwrite the values.
        /// </summary>
        public void PopulateLocalAccessMediaAlias(ITDBConnection itCon, DataSet ds)
        {
            if (!ds.Tables["insp_media"].Columns.Contains("UNC_Path"))
            {
                ds.Tables["insp_media"].Columns.Add("UNC_Path", typeof(string));
            }
            if (!ds.Tables["obs_media"].Columns.Contains("UNC_Path"))
            {
                ds.Tables["obs_media"].Columns.Add("UNC_Path", typeof(string));
            }

            foreach (DataRow dr in ds.Tables["insp_media"].Rows)
            {
                dr["UNC_Path"] = Path.GetDirectoryName(itCon.dbName);
            }
            foreach (DataRow dr in ds.Tables["obs_media"].Rows)
            {
                dr["UNC_Path"] = Path.GetDirectoryName(itCon.dbName);
            }
        }



        /// <summary>
        /// Reads the whole Merge_Updates table, newest merge first, renaming columns to spaced
        /// display names; Update_ID, Table_ID and Merge_GUID keep their names. FixFieldAliases runs
        /// after the connection is closed because it only renames columns.
        /// </summary>
        public DataTable GetMergeLog(ITDBConnection itCon)
        {
            try
            {
                DataTable dt = new DataTable();

                using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString))
                {
                    con.Open();
                    DbDataAdapter adapter = DBConnectionFactory.CreateDBAdapter(itCon.dbType);
                    DbCommand command = con.CreateCommand();

                    command.CommandText = "SELECT Table_Name AS 'Table Name', Field_Name AS 'Field Name', Current_Value AS 'Current Value', New_Value AS 'New Value', Merge_Date AS 'Merge Date', Update_Action AS 'Action', Update_Date AS 'Review Date', Update_Approved AS 'Approved', Update_ID, Table_ID, Merge_GUID FROM Merge_Updates ORDER BY Merge_Date DESC";

                    adapter.SelectCommand = command;
                    adapter.Fill(dt);
                }

                FixFieldAliases(dt);

                return dt;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the TableName_ID values of rows matching queryParams; for ML this is SELECT
        /// ML_ID FROM ML plus the WHERE from GetPKIDWhereClause. The connection is created from the
        /// connection string alone and opened only after the command and parameters are set.
        /// </summary>
        public static List<int> GetPKIDs(string TableName, ITDBConnection Con, List<List<Entities.Sync.QueryParamItem>> queryParams)
        {
            try
            {
                using (DbConnection dbCon = DBConnectionFactory.CreateDBConnection(Con.connectionString))
                {
                    List<int> ids = new List<int>();

                    DbCommand command = dbCon.CreateCommand();
                    command.CommandText = string.Format("SELECT {0}_ID FROM {0}", TableName);
                    command.CommandText += GetPKIDWhereClause(queryParams);

                    int i = 0;
                    // Put in the where clause values and set the parameter values
                    foreach (List<Entities.Sync.QueryParamItem> item in queryParams)
                    {
                        foreach (Entities.Sync.QueryParamItem paramItem in item)
                        {
                            // Value items are already written into the SQL text, so only the
                            // others get a parameter. Each is named @ plus field name plus group
                            // index i to match the placeholders.
                            if (paramItem.FieldType != Entities.Sync.FieldType.Value)
                            {
                                DbParameter param = command.CreateParameter();
                                param.ParameterName = "@" + paramItem.FieldName + i;
                                param.Value = paramItem.Value;
                                command.Parameters.Add(param);
                            }
                        }
                        i++;
                    }

                    dbCon.Open();
                    DbDataReader dr = command.ExecuteReader();
                    try
                    {
                        while (dr.Read())
                        {
                            // Each ID goes through ToString and int.Parse, so a null or
                            // non-integer value throws FormatException and a value beyond Int32
                            // throws OverflowException.
                            ids.Add(int.Parse(dr[TableName + "_ID"].ToString()));
                        }
                    }
                    finally
                    {
                        if (dr != null)
                        {
                            dr.Dispose();
                        }
                    }

                    return ids;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static string GetPKIDWhereClause(List<List<Entities.Sync.QueryParamItem>> queryParams)
        {
            // Insert the 'WHERE' clauses
            string where = string.Empty;
            if (queryParams.Count > 0 && queryParams[0].Count > 0)
            {
                where = " WHERE ";

                // m & n are just there to track how many cols were added and then to close bracketed criteria
                int m = 0;
                int n = 0;

                // Loop through the outer array
                foreach (List<Entities.Sync.QueryParamItem> item in queryParams)
                {
                    // If there is more than one item, match with an OR, else carry on
                    if (m != 0 && m <= queryParams.Count - 1)
                        where += " OR ";

                    // Loop through the inner array and place the column name with the @ symbol and the column name as a value
                    foreach (Entities.Sync.QueryParamItem paramItem in item)
                    {
                        // A Value item's value is formatted straight into the text, so it must
                        // already be valid SQL for that field; other items get a placeholder.
                        if (paramItem.FieldType == Entities.Sync.FieldType.Value)
                        {
                            where += string.Format("{0} {1} {2}", paramItem.FieldName, paramItem.Operator, paramItem.Value);
                        }
                        else
                        {
                            where += string.Format("{0} {1} @{0}{2}", paramItem.FieldName, paramItem.Operator, m);
                        }
                        // If this is not the last column, add an AND
                        if (n != item.Count - 1)
                            where += " AND ";
                        // Increment the column counter
                        n++;
                    }
                    // Increment the array counter and reset the cols counter
                    m++;
                    n = 0;
                }
            }
            return where;
        }

        public int GetInspID(ViewIT.ITAssetType assetType, string mergeGUID, ITDBConnection itCon)
        {
            // Returns the inspection ID that matches the given merge GUID
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString))
            {
                try
                {
                    con.Open();
                    string sql = string.Format("SELECT {0}I_ID FROM {0}I WHERE {1} = @{1}", assetType.ToString(), "Merge_GUID");
                    Dictionary<string, object> options = new Dictionary<string, object>();
                    options.Add("@Merge_GUID", mergeGUID);

                    return DBActions.ExecuteScalar(con, sql, options);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        #endregion
    }
}
