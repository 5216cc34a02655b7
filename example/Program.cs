// A calling program's part, in short: make an inspection database, write two pipe assets with an
// inspection and an observation each, then read them back through the library and through the
// host service.
//
//     mono Example.exe [SQL_SERVER (127.0.0.1,14330)] [HOST (127.0.0.1)]
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using TalraRio.Entities.ITDB;
using TalraRio.Entities.ViewIT;
using TalraRio.WCF;

namespace TalraRio.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Arguments are positional and both optional: the first is the SQL Server address in
            // host,port form, as SQL Server connection strings write a port, and the second is the
            // address of the host service that the proxy below calls.
            string server = args.Length > 0 ? args[0] : "127.0.0.1,14330";
            string host = args.Length > 1 ? args[1] : "127.0.0.1";
            // The name is taken from the clock to the second, so runs made at least a second apart
            // each get their own name.
            string dbName = "Example_" + DateTime.Now.ToString("yyyyMMddHHmmss");
            string conString = DBConnectionFactory.GetDBConnectionString(DBConnectionType.SQLServer, false, dbName, server, "example", "example");

            // The database, from the schema that ships with the library, and its sync fields
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(conString))
            {
                con.Open();
                // The script is found beside the executable through BaseDirectory, not the working
                // directory, and the empty dictionary gives it no parameters.
                DBActions.ExecuteNonQuery(con, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "InspectionDB.sql")), new Dictionary<string, object>());
            }
            // Called with the connection string rather than an open connection, after the schema
            // block has closed its connection and before any rows are written.
            MergeSharedMethods.AddSyncFields(conString);

            // Two pipe assets, each with an inspection and an observation
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(conString))
            {
                con.Open();
                foreach (string name in new[] { "P-100", "P-200" })
                {
                    // ExecuteInsert's returned int is used as the new row's ID: the ML row's ID
                    // goes into MLI.ML_ID, and the MLI row's ID into MLO.MLI_ID. For "P-100" the
                    // row gets the manholes "P-100-US" and "P-100-DS".
                    int assetID = DBActions.ExecuteInsert(con, "INSERT INTO ML (ML_Name, US_MH, DS_MH, Street) VALUES (@name, @us, @ds, @street)",
                        new Dictionary<string, object> { { "@name", name }, { "@us", name + "-US" }, { "@ds", name + "-DS" }, { "@street", "Main St" } });
                    // The Merge_GUID is "guid-" plus the asset name, so the second pass writes
                    // "guid-P-200", the key that GetAssetWithInspection looks up further down.
                    int inspID = DBActions.ExecuteInsert(con, "INSERT INTO MLI (ML_ID, Inspection_Date, Reason_of_Inspection, Merge_GUID) VALUES (@asset, @date, @reason, @guid)",
                        new Dictionary<string, object> { { "@asset", assetID }, { "@date", DateTime.Today }, { "@reason", "Routine" }, { "@guid", "guid-" + name } });
                    DBActions.ExecuteNonQuery(con, "INSERT INTO MLO (MLI_ID, Distance, Code, Observation_Text) VALUES (@insp, @distance, @code, @text)",
                        new Dictionary<string, object> { { "@insp", inspID }, { "@distance", 4.5 }, { "@code", "CL" }, { "@text", "Crack longitudinal" } });
                }
            }

            // The connection as the suite keeps it (password encrypted), and a copy with the clear
            // string that ITDBMethods opens as it is
            ITDBHelper helper = new ITDBHelper();
            ITDBConnection itCon = helper.CreateITDBConnection(dbName, dbName, server, "example", ITCrypto.Encrypt("example", true), true);
            ITDBConnection local = helper.CreateITDBConnection(DBConnectionFactory.DecryptDBConnectionString(itCon.connectionString), false);

            ITDBMethods methods = new ITDBMethods();
            // One list holding one empty dictionary is sent both to the library and to the host,
            // so the two listings are asked the same thing.
            List<Dictionary<string, string>> everyAsset = new List<Dictionary<string, string>> { new Dictionary<string, string>() };
            Console.WriteLine("Assets in " + dbName + ":");
            Print(methods.GetAssetRecords(everyAsset, local, ITAssetType.ML));

            // Looked up by the Merge_GUID string written above, not by a numeric ID; each table of
            // the returned set is printed under its own name.
            DataSet inspection = methods.GetAssetWithInspection("guid-P-200", local, ITAssetType.ML);
            Console.WriteLine("Inspection guid-P-200:");
            foreach (DataTable table in inspection.Tables)
            {
                Console.WriteLine("  " + table.TableName + ":");
                Print(table);
            }

            AlmeTroHostProxy proxy = new AlmeTroHostProxy(host, false);
            // The stored form, with the encrypted password, is what the host receives. Its
            // connection name is dbName, which the host call below uses to pick it.
            Console.WriteLine("Host connection added: " + proxy.AddConnection(itCon));
            Console.WriteLine("Assets through the host:");
            Print(proxy.GetAssetRecords(everyAsset, ITAssetType.ML, dbName));
        }

        /// <summary>
        /// Writes each row on one line as column=value pairs, indented four spaces. A table with no
        /// rows prints nothing, and a database null prints as an empty value.
        /// </summary>
        private static void Print(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                List<string> cells = new List<string>();
                foreach (DataColumn column in table.Columns)
                {
                    cells.Add(column.ColumnName + "=" + row[column]);
                }
                Console.WriteLine("    " + string.Join(", ", cells));
            }
        }
    }
}
