/*
 * Checks ITDBMethods queries against one InspectionDatabase that xUnit builds once for this class
 * and passes to the constructor. Every test reads the same seeded pipe, manhole, inspection,
 * observation and media rows, and uses their stored IDs as expected values. The tests cover asset
 * search by criteria groups, detail and inspection lookups, the multi-table DataSets built for one
 * inspection, key search by query parameters, and inspection lookup by merge GUID. None of them
 * writes to the database, so their order does not matter.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TalraRio.Entities.ITDB;
using TalraRio.Entities.Sync;
using TalraRio.Entities.ViewIT;
using Xunit;

namespace TalraRio.Tests
{
    public class ITDBMethodsTests : IClassFixture<InspectionDatabase>
    {
        private readonly InspectionDatabase _db;
        private readonly ITDBMethods _methods = new ITDBMethods();

        public ITDBMethodsTests(InspectionDatabase db)
        {
            _db = db;
        }

        /// <summary>
        /// Each dictionary is one group of field-to-value conditions. The asset search test expects
        /// a row to be returned if it matches any one group, while every field inside a group must
        /// match.
        /// </summary>
        private static List<Dictionary<string, string>> Criteria(params Dictionary<string, string>[] groups)
        {
            return groups.ToList();
        }

        [Fact]
        public void AssetRecordsMatchAnyGroupOfCriteriaWithAliasedVisibleFields()
        {
            // A1 matches the first group by name and A2 matches the second by street, so together
            // the groups return both assets.
            DataTable either = _methods.GetAssetRecords(Criteria(new Dictionary<string, string> { { "ML_Name", "A1" } }, new Dictionary<string, string> { { "Street", "Oak Ave" } }), _db.ITCon, ITAssetType.ML);
            // A1 is on Main St and A2 is named A2, so no single asset matches both values and the
            // table is empty.
            DataTable both = _methods.GetAssetRecords(Criteria(new Dictionary<string, string> { { "ML_Name", "A1" }, { "Street", "Oak Ave" } }), _db.ITCon, ITAssetType.ML);
            // A group with no fields sets no condition, so both seeded ML rows come back.
            DataTable all = _methods.GetAssetRecords(Criteria(new Dictionary<string, string>()), _db.ITCon, ITAssetType.ML);

            // The fixture registers the alias "Asset ID." with a trailing period, but the expected
            // column name is "Asset ID".
            Assert.Equal(new[] { "A1", "A2" }, either.Rows.Cast<DataRow>().Select(r => (string)r["Asset ID"]).OrderBy(n => n));
            Assert.True(either.Columns.Contains("Street"));
            // US_MH is registered with IsVisible false, so its alias must not appear as a column.
            Assert.False(either.Columns.Contains("Upstream"));
            // The hidden field is still present as SYS_US_MH. Rows.Find only works because the
            // returned table has a primary key on the asset ID.
            Assert.Equal("MH1", either.Rows.Find(_db.AssetA1)["SYS_US_MH"]);
            Assert.Empty(both.Rows);
            Assert.Equal(2, all.Rows.Count);
        }

        [Fact]
        public void AssetDetailsAndInspectionRecords()
        {
            DataTable details = _methods.GetAssetDetails(_db.AssetA1, _db.ITCon, ITAssetType.ML);
            DataTable inspections = _methods.GetInspectionRecords(_db.AssetA1, _db.ITCon, ITAssetType.ML);
            DataTable manholeInspections = _methods.GetInspectionRecords(_db.ManholeM1, _db.ITCon, ITAssetType.MH);

            DataRow detail = Assert.Single(details.Rows.Cast<DataRow>());
            // On a detail row SYS_FK holds the inspection ID, while on an inspection row it holds
            // the asset ID.
            Assert.Equal(_db.InspA1, detail["SYS_FK"]);
            Assert.Equal("A1", detail["SYS_Asset_Name"]);
            DataRow inspection = Assert.Single(inspections.Rows.Cast<DataRow>());
            Assert.Equal("Routine", inspection["Reason"]);
            Assert.Equal(_db.AssetA1, inspection["SYS_FK"]);
            Assert.Equal(_db.InspM1, Assert.Single(manholeInspections.Rows.Cast<DataRow>())["SYS_PK"]);
        }

        [Fact]
        public void PipeInspectionByIDAndByMergeGUIDCarriesItsMediaAndObservations()
        {
            // Takes an inspection ID here and a Merge_GUID string on the next line; both must give
            // the same five tables.
            DataSet byID = _methods.GetAssetWithInspection(_db.InspA1, _db.ITCon, ITAssetType.ML);
            DataSet byGUID = _methods.GetAssetWithInspection("guid-ml-1", _db.ITCon, ITAssetType.ML);

            foreach (DataSet ds in new[] { byID, byGUID })
            {
                Assert.Equal(new[] { "insp_media", "obs", "obs_media", "insp", "asset" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName));
                Assert.Equal("a1.mpg", Assert.Single(ds.Tables["insp_media"].Rows.Cast<DataRow>())["File_Name"]);
                // AMH was inserted after CL but has the lower Distance, and the expected order
                // puts it first.
                Assert.Equal(new[] { "AMH", "CL" }, ds.Tables["obs"].Rows.Cast<DataRow>().Select(r => (string)r["Code"]));
                // Only the CL observation has a snapshot linked through MLO_Media.
                DataRow snap = Assert.Single(ds.Tables["obs_media"].Rows.Cast<DataRow>());
                Assert.Equal(_db.ObsA1Second, snap["SYS_PK"]);
                // The UNC path comes from the Media_Path row that both Media rows point to.
                Assert.Equal(@"\\srv\media", snap["UNC_Path"]);
                Assert.Equal(_db.InspA1, Assert.Single(ds.Tables["insp"].Rows.Cast<DataRow>())["SYS_PK"]);
                Assert.Equal("A1", Assert.Single(ds.Tables["asset"].Rows.Cast<DataRow>())["SYS_Asset_Name"]);
            }
            // An unknown GUID yields null rather than an empty DataSet.
            Assert.Null(_methods.GetAssetWithInspection("no-such-guid", _db.ITCon, ITAssetType.ML));
        }

        [Fact]
        public void ManholeInspectionObservationsCarryTheirConnection()
        {
            DataSet ds = _methods.GetAssetWithInspection("guid-mh-1", _db.ITCon, ITAssetType.MH, false);

            DataRow obs = Assert.Single(ds.Tables["obs"].Rows.Cast<DataRow>());
            Assert.Equal("MCU", obs["Code"]);
            Assert.Equal("PVC", obs["Material"]);
            // The observation's Connection_Name C1 matches the MHC row with Asset_Name C1, and
            // that row's values appear on the observation.
            Assert.Equal("C1", obs["Asset_Name"]);
            // No MHI_Media rows were seeded for the manhole inspection.
            Assert.Empty(ds.Tables["insp_media"].Rows);
            Assert.Equal("M1", Assert.Single(ds.Tables["asset"].Rows.Cast<DataRow>())["MH_Name"]);
        }

        [Fact]
        public void OpenManholeAssetWithAllFieldsUnaliased()
        {
            DataTable manhole = _methods.GetOpenManholeAsset(_db.ManholeM1, _db.ITCon, ITAssetType.MH, false);

            DataRow row = Assert.Single(manhole.Rows.Cast<DataRow>());
            Assert.Equal("M1", row["MH_Name"]);
            // MH_Name has a T_Field row and keeps its name, while Street has none and comes back
            // as SYS_Street.
            Assert.Equal("Main St", row["SYS_Street"]);
            Assert.True(manhole.Columns.Contains("Merge_GUID"));
        }

        [Fact]
        public void InspectionDataSetLinksItsTablesWithFriendlyIDs()
        {
            DataSet ds = _methods.GetInspection(_db.InspA1, _db.ITCon, ITAssetType.ML);

            // ObsA1Second was inserted first, so it has the lower key and sorts first.
            Assert.Equal(new[] { _db.ObsA1Second, _db.ObsA1First }, ds.Tables["obs"].Rows.Cast<DataRow>().Select(r => (int)r["SYS_PK"]).OrderBy(i => i));
            Assert.Single(ds.Tables["obs_media"].Rows);
            DataTable friendly = ds.Tables["FriendlyID"];
            // The expected list holds the ML fields in Order_Num order and then the MLI fields,
            // each with a SYS_ prefix. Street and the observation fields are absent.
            Assert.Equal(new[] { "SYS_ML_Name", "SYS_US_MH", "SYS_DS_MH", "SYS_Inspection_Date", "SYS_Reason_of_Inspection", "SYS_Inspected_Length" },
                friendly.Rows.Cast<DataRow>().Select(r => (string)r["Field_Name"]));
            // Row 1 is SYS_US_MH, whose alias is Upstream.
            Assert.Equal("Upstream", friendly.Rows[1]["Field_Alias"]);
            Assert.Equal("MLI", friendly.Rows[3]["Table_Name"]);
        }

        [Fact]
        public void PrimaryKeysByQueryParametersIncludingALiteralValue()
        {
            // The first group matches A1. The second needs Oak Ave, which only A2 has, and also
            // ML_ID greater than A2's own ID, so that group matches nothing and only A1 is
            // returned.
            var byName = new List<List<QueryParamItem>>
            {
                new List<QueryParamItem> { new QueryParamItem { FieldName = "ML_Name", FieldType = FieldType.String, Operator = "=", Value = "A1" } },
                new List<QueryParamItem>
                {
                    new QueryParamItem { FieldName = "Street", FieldType = FieldType.String, Operator = "=", Value = "Oak Ave" },
                    new QueryParamItem { FieldName = "ML_ID", FieldType = FieldType.Value, Operator = ">", Value = _db.AssetA2 }
                }
            };
            // With no groups at all, every ML key is returned.
            var none = new List<List<QueryParamItem>>();

            Assert.Equal(new[] { _db.AssetA1 }, ITDBMethods.GetPKIDs("ML", _db.ITCon, byName));
            Assert.Equal(new[] { _db.AssetA1, _db.AssetA2 }, ITDBMethods.GetPKIDs("ML", _db.ITCon, none).OrderBy(i => i));
        }

        [Fact]
        public void InspectionIDByMergeGUID()
        {
            Assert.Equal(_db.InspM1, _methods.GetInspID(ITAssetType.MH, "guid-mh-1", _db.ITCon));
            // guid-mh-1 belongs to an MHI row, so searching the pipe table finds nothing and
            // returns 0.
            Assert.Equal(0, _methods.GetInspID(ITAssetType.ML, "guid-mh-1", _db.ITCon));
        }

        [Fact]
        public void LocalAccessMediaAliasIsTheDatabaseFolder()
        {
            DataSet ds = _methods.GetAssetWithInspection(_db.InspA1, _db.ITCon, ITAssetType.ML);
            ITDBConnection access = new ITDBConnection { dbName = "/data/field/pipe.mdb" };

            _methods.PopulateLocalAccessMediaAlias(access, ds);

            // The test expects both media tables' UNC_Path to be replaced with the folder that
            // holds the database file.
            Assert.Equal("/data/field", ds.Tables["insp_media"].Rows[0]["UNC_Path"]);
            Assert.Equal("/data/field", ds.Tables["obs_media"].Rows[0]["UNC_Path"]);
        }
    }
}
