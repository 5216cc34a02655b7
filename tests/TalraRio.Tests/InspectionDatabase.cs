/*
 * Builds a new, uniquely named SQL Server database for one test class. The constructor runs the
 * schema script, registers field aliases in T_Field, calls AddSyncFields, and then seeds pipes,
 * manholes, inspections, observations, media and a connection, keeping each new ID in a public
 * field for the tests to compare against. The first connection is closed before AddSyncFields,
 * which is given only the connection string, and a second connection does the seeding. Open
 * returns an open connection that the caller must dispose.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using TalraRio.Entities.ITDB;

namespace TalraRio.Tests
{
    /// <summary>
    /// A new inspection database on the SQL Server stand-in (TALRARIO_SQLSERVER, by default
    /// 127.0.0.1,14330), made from the schema file, with AddSyncFields run and a few rows written.
    /// </summary>
    public class InspectionDatabase
    {
        public static string Server
        {
            // The environment variable, when set, replaces the default server.
            get { return Environment.GetEnvironmentVariable("TALRARIO_SQLSERVER") ?? "127.0.0.1,14330"; }
        }

        public string Name { get; private set; }
        public string ConnectionString { get; private set; }
        public ITDBConnection ITCon { get; private set; }
        public int AssetA1, AssetA2, InspA1, ObsA1First, ObsA1Second, ManholeM1, InspM1;

        public InspectionDatabase()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each fixture instance gets
            // its own database and test classes never see each other's rows.
            Name = "Insp_" + Guid.NewGuid().ToString("N");
            ConnectionString = DBConnectionFactory.GetDBConnectionString(DBConnectionType.SQLServer, false, Name, Server, "inspector", "pw");
            ITCon = new ITDBConnection { connectionName = Name, dbName = Name, dbServer = Server, dbType = DBConnectionType.SQLServer, connectionString = ConnectionString };

            using (DbConnection con = Open())
            {
                // The schema script is read from a Schema folder under the output directory, so it
                // must be copied beside the test binaries.
                DBActions.ExecuteNonQuery(con, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "InspectionDB.sql")), new Dictionary<string, object>());
                // Arguments after the alias are Order_Num, Type_ID and IsVisible. US_MH and DS_MH
                // are the only hidden fields, and the asset search tests depend on that.
                Field(con, "ML", "ML_Name", "Asset ID.", 1, 3, true);
                Field(con, "ML", "US_MH", "Upstream", 2, 3, false);
                Field(con, "ML", "DS_MH", "Downstream", 3, 3, false);
                Field(con, "ML", "Street", "Street", 4, 3, true);
                Field(con, "MLI", "Inspection_Date", "Date", 1, 4, true);
                Field(con, "MLI", "Reason_of_Inspection", "Reason", 2, 3, true);
                Field(con, "MLI", "Inspected_Length", "Length", 3, 5, true);
                Field(con, "MLO", "Code", "Code", 1, 3, true);
                Field(con, "MLO", "Joint", "Joint", 2, 6, true);
                Field(con, "MH", "MH_Name", "Manhole", 1, 3, true);
                Field(con, "MHI", "Inspection_Date", "Date", 1, 4, true);
                Field(con, "MHO", "Code", "Code", 1, 3, true);
            }
            // The MLI and MHI inserts below set Merge_GUID, so that column must exist once this
            // call returns.
            MergeSharedMethods.AddSyncFields(ConnectionString);

            using (DbConnection con = Open())
            {
                Insert(con, "Project_Info", "Template_ID", "TPL-7");
                // This Media_Path ID is shared by both Media rows below.
                int path = Insert(con, "Media_Path", "Drive_Letter", @"D:\", "Folder_Path", @"\Media\Insp\", "UNC_Path", @"\\srv\media");
                AssetA1 = Insert(con, "ML", "ML_Name", "A1", "US_MH", "MH1", "DS_MH", "MH2", "Street", "Main St");
                AssetA2 = Insert(con, "ML", "ML_Name", "A2", "US_MH", "MH2", "DS_MH", "MH3", "Street", "Oak Ave");
                InspA1 = Insert(con, "MLI", "ML_ID", AssetA1, "Inspection_Date", new DateTime(2024, 5, 1, 9, 30, 0), "Reason_of_Inspection", "Routine", "Inspected_Length", 42.5, "Merge_GUID", "guid-ml-1");
                // Inserted before ObsA1First, so it gets the lower ID even though its Distance is
                // larger.
                ObsA1Second = Insert(con, "MLO", "MLI_ID", InspA1, "Distance", 12.5, "Code", "CL", "Observation_Text", "Crack longitudinal", "Joint", false);
                ObsA1First = Insert(con, "MLO", "MLI_ID", InspA1, "Distance", 0.0, "Code", "AMH", "Observation_Text", "Manhole", "Joint", true);
                int video = Insert(con, "Media", "Media_Path_ID", path, "File_Path", "A1", "File_Name", "a1.mpg", "File_Type", "Video");
                int snap = Insert(con, "Media", "Media_Path_ID", path, "File_Path", "A1", "File_Name", "a1-cl.jpg", "File_Type", "Snapshot");
                // The video is linked to the inspection and the snapshot to the CL observation
                // only.
                Insert(con, "MLI_Media", "MLI_ID", InspA1, "Media_ID", video);
                Insert(con, "MLO_Media", "MLO_ID", ObsA1Second, "Media_ID", snap);

                ManholeM1 = Insert(con, "MH", "MH_Name", "M1", "Street", "Main St");
                InspM1 = Insert(con, "MHI", "MH_ID", ManholeM1, "Inspection_Date", new DateTime(2024, 6, 2), "Reason_of_Inspection", "Survey", "Merge_GUID", "guid-mh-1");
                // Connection_Name C1 matches the Asset_Name of the MHC row inserted next.
                Insert(con, "MHO", "MHI_ID", InspM1, "Distance", 1.5, "Code", "MCU", "Connection_Name", "C1", "Pipe_Number", 2, "Material", "PVC");
                Insert(con, "MHC", "Asset_Name", "C1");
            }
        }

        public DbConnection Open()
        {
            DbConnection con = DBConnectionFactory.CreateDBConnection(ConnectionString);
            con.Open();
            return con;
        }

        /// <summary>
        /// Writes one row with the library's own insert query and returns its new ID.
        /// </summary>
        public static int Insert(DbConnection con, string table, params object[] fieldsAndValues)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            // Arguments are read as name/value pairs. An odd count fails at i + 1, a non-string
            // name fails the cast, and a repeated name makes Dictionary.Add throw.
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                values.Add((string)fieldsAndValues[i], fieldsAndValues[i + 1]);
            // The same dictionary supplies both the column list and the parameter values.
            return DBActions.ExecuteInsert(con, DBActions.BuildInsertQuery(table, values), values);
        }

        private static void Field(DbConnection con, string table, string field, string alias, int order, int type, bool visible)
        {
            Insert(con, "T_Field", "Mode_ID", 1, "Table_Name", table, "Field_Name", field, "Field_Alias", alias, "Order_Num", order, "Type_ID", type, "IsVisible", visible);
        }
    }
}
