/*
 * Drives AlmeTroHostProxy against the host service on the local machine, which reads the
 * InspectionDatabase fixture's SQL Server database through connections the tests register with it.
 * The host keeps connections, mappings, settings and the merge flag across calls and across tests.
 * Each test therefore makes GUID-suffixed names, and the lifecycle tests check both the success
 * path and the false or null answers after a delete. Values such as the template ID come back from
 * the host, which reads the database itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Transactions;
using TalraRio.Entities.AMS;
using TalraRio.Entities.Interim;
using TalraRio.Entities.ITDB;
using TalraRio.Entities.Lucity;
using TalraRio.Entities.Sync;
using TalraRio.Entities.ViewIT;
using TalraRio.WCF;
using Xunit;

namespace TalraRio.Tests
{
    /// <summary>
    /// Host jobs through AlmeTroHostProxy against the host stand-in on 127.0.0.1, with the SQL
    /// Server stand-in behind it. The host's state is shared, so each test uses its own names.
    /// </summary>
    public class HostTests : IClassFixture<InspectionDatabase>, IDisposable
    {
        private readonly InspectionDatabase _db;
        /// <summary>
        /// One proxy serves all of a test's calls. A second proxy, pointed where nothing listens,
        /// is built only to test availability.
        /// </summary>
        private readonly AlmeTroHostProxy _host = new AlmeTroHostProxy("127.0.0.1", false);

        public HostTests(InspectionDatabase db)
        {
            _db = db;
        }

        /// <summary>
        /// Mono's WCF client opens its channel factory inside a transaction scope that it leaves
        /// on the calling thread; SqlClient would enlist later connections of that thread in it.
        /// </summary>
        public void Dispose()
        {
            // Setting the ambient transaction to null detaches the scope from the thread; it
            // neither completes nor rolls it back.
            Transaction.Current = null;
        }

        private ITDBConnection AddDatabase(string name)
        {
            // The same parts and encrypted password as in DatabaseTests, under the caller's name,
            // so the host can open the fixture's database.
            ITDBConnection itCon = new ITDBHelper().CreateITDBConnection(name, _db.Name, InspectionDatabase.Server, "inspector", ITCrypto.Encrypt("pw", true), true);
            // AddConnection answers false for a name already held, so true here also shows the
            // GUID name was unused.
            Assert.True(_host.AddConnection(itCon));
            return itCon;
        }

        [Fact]
        public void HostIsAvailableOnlyWhereItListens()
        {
            // Reports false instead of throwing when no host answers.
            Assert.True(_host.AlmeTroHostAvailable());
            Assert.False(new AlmeTroHostProxy("127.0.0.2", false).AlmeTroHostAvailable());
        }

        [Fact]
        public void ConnectionLifecycle()
        {
            string name = "Life-" + Guid.NewGuid().ToString("N");
            ITDBConnection added = AddDatabase(name);

            // Adding the same connection a second time is refused with false.
            Assert.False(_host.AddConnection(added));
            Assert.Contains(name, _host.GetConnectionList());
            Assert.True(_host.ConnectionExists(name));
            ITDBConnection held = _host.GetConnection(name);
            // The reply is a deserialized copy, so changing held below alters nothing on the host
            // until ModifyConnection sends it.
            Assert.Equal(added.connectionString, held.connectionString);
            Assert.Equal("TPL-7", held.TemplateID);

            held.TemplateID = "TPL-8";
            Assert.True(_host.ModifyConnection(held));
            Assert.Equal("TPL-8", _host.GetConnections().Single(c => c.connectionName == name).TemplateID);

            // After the delete, Delete and Modify both return false. GetConnection returns an
            // empty object rather than null, which is why its connectionName is checked for null.
            Assert.True(_host.DeleteConnection(name));
            Assert.False(_host.DeleteConnection(name));
            Assert.False(_host.ModifyConnection(held));
            Assert.False(_host.ConnectionExists(name));
            Assert.Null(_host.GetConnection(name).connectionName);
        }

        [Fact]
        public void ConnectionsAreMadeByTheHostAndListTheirFields()
        {
            string name = "Made-" + Guid.NewGuid().ToString("N");

            // The host builds the connection from its parts, and the reply already carries the
            // template read from the database. It is then added so that GetFieldList can find it
            // by name.
            ITDBConnection made = _host.CreateSQLConnection(name, _db.Name, InspectionDatabase.Server, "inspector", ITCrypto.Encrypt("pw", true));
            Assert.True(_host.AddConnection(made));

            Assert.Equal(ITCrypto.Encrypt("pw", true), made.dbPassword);
            Assert.Equal("TPL-7", made.TemplateID);
            // Keys are ML's field names and values are their descriptions. For Merge_GUID the
            // value is the field name itself.
            Dictionary<string, string> fields = _host.GetFieldList(name, "ML");
            Assert.Equal("Asset ID.", fields["ML_Name"]);
            Assert.Equal("Merge_GUID", fields["Merge_GUID"]);
            // This sequence comparison relies on the keys arriving in the order the host added
            // them.
            Assert.Equal(new[] { "ML_Name", "US_MH", "DS_MH", "Street", "Merge_GUID" }, fields.Keys);

            // Only built, never added, so the .mdb path need not exist.
            ITDBConnection access = _host.CreateAccessConnection("Field", "/data/field/pipe.mdb");
            Assert.Equal(DBConnectionType.Access, access.dbType);
            Assert.Equal("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=/data/field/pipe.mdb;User Id=admin;Password=;", access.connectionString);
        }

        [Fact]
        public void AssetsAndInspectionsComeThroughTheHost()
        {
            string name = "Data-" + Guid.NewGuid().ToString("N");
            AddDatabase(name);

            // Each dictionary is one set of field values to match. Asset columns come back with a
            // SYS_ prefix, as the Street value shows.
            DataTable assets = _host.GetAssetRecords(new List<Dictionary<string, string>> { new Dictionary<string, string> { { "ML_Name", "A1" } } }, ITAssetType.ML, name);
            DataTable inspections = _host.GetInspRecords(_db.AssetA1, ITAssetType.ML, name);
            DataSet inspection = _host.GetInspection(_db.InspA1, ITAssetType.ML, name);

            Assert.Equal("Main St", Assert.Single(assets.Rows.Cast<DataRow>())["SYS_Street"]);
            Assert.Equal(_db.InspA1, Assert.Single(inspections.Rows.Cast<DataRow>())["SYS_PK"]);
            // For InspA1 the DataSet holds 2 observation rows in obs and 6 rows in FriendlyID.
            Assert.Equal(2, inspection.Tables["obs"].Rows.Count);
            Assert.Equal(6, inspection.Tables["FriendlyID"].Rows.Count);
            // A server-side failure, here an unknown connection name, reaches the client as a
            // FaultException.
            Assert.Throws<FaultException>(() => _host.GetInspRecords(_db.AssetA1, ITAssetType.ML, "no-such-connection"));
        }

        [Fact]
        public void SyncSettingsFlagAndLog()
        {
            // Settings take no connection name; they are host-wide, so this save overwrites
            // whatever any earlier test stored.
            _host.SaveSyncSettings(new SyncSettings { ClientID = "client-9", DefaultMediaPath = true, MLMatch = new List<string> { "ML_Name" }, ULMatchHandling = MatchAction.AddNew });
            SyncSettings read = _host.GetSyncSettings();
            Assert.Equal("client-9", read.ClientID);
            Assert.True(read.DefaultMediaPath);
            Assert.Equal(new[] { "ML_Name" }, read.MLMatch);
            Assert.Equal(MatchAction.AddNew, read.ULMatchHandling);

            // The merge flag is host-wide too; setting it back to false leaves later tests with no
            // merge marked as running.
            _host.SetMergeInProcess(true);
            Assert.True(_host.GetMergeInProcess());
            _host.SetMergeInProcess(false);
            Assert.False(_host.GetMergeInProcess());

            string logName = "merge-" + Guid.NewGuid().ToString("N");
            // The unique log name makes the file read below this test's own. Merged lines are
            // written before failed ones.
            Assert.True(_host.LogMergeResults(new List<string> { "merged A1" }, new List<string> { "failed A2" }, logName));
            // The host takes its log folder from its first command-line argument, so this default
            // must match how the host was started.
            string logFolder = Environment.GetEnvironmentVariable("TALRARIO_HOST_LOGS") ?? "/tmp/host-logs";
            Assert.Equal(new[] { "merged A1", "failed A2" }, File.ReadAllLines(Path.Combine(logFolder, logName + ".log")));
        }

        [Fact]
        public void AMSMappingLifecycleAndTheSyncItConfigures()
        {
            string itdb = "IT-" + Guid.NewGuid().ToString("N");
            string amsdb = "Lucity-" + Guid.NewGuid().ToString("N");
            ITDBConnection itCon = AddDatabase(itdb);
            // No AMS mapping names this IT database yet.
            Assert.False(_host.AMSSyncConfigured(itdb));
            var con = new AMSConnection { ITDBName = itdb, AMSDBName = amsdb, AMSType = AMSType.Lucity, AutoCreateWO = true, LucityCategoryCode = "SAN", LucityMainTask = "CCTV", Mapping = new IntegrationMapping { Queries = new List<IntegrationQueries>() } };

            // A second add of the same mapping is refused with false.
            Assert.True(_host.AddAMSConnection(con));
            Assert.False(_host.AddAMSConnection(con));
            // Mappings are looked up by AMS database name, while AMSSyncConfigured,
            // GetLucitySyncModel and SyncAMS take the IT database name.
            AMSMappingModel mapping = _host.GetAMSConnection(amsdb);
            Assert.Equal(itdb, mapping.ITDBName);
            Assert.Equal(AMSType.Lucity, mapping.AMSType);
            Assert.NotNull(mapping.IntegrationMap.Queries);
            con.LucityCategoryCode = "STM";
            Assert.True(_host.ModifyAMSConnection(con));
            Assert.Equal("STM", _host.GetAMSConnections().Single(m => m.AMSDBName == amsdb).LucityCategoryCode);
            // Modify keeps the MappingConfigID assigned on add, so the mapping is updated in place
            // rather than replaced by a new one.
            Assert.Equal(mapping.MappingConfigID, _host.GetAMSConnection(amsdb).MappingConfigID);
            Assert.True(_host.AMSSyncConfigured(itdb));

            // The Lucity model takes CategoryCode and ActivityCode from LucityCategoryCode and
            // LucityMainTask, so it shows the modified STM code.
            LucitySyncModel lucity = _host.GetLucitySyncModel(itdb);
            Assert.Equal("STM", lucity.CategoryCode);
            Assert.Equal("CCTV", lucity.ActivityCode);
            Assert.True(lucity.AutoCreateWO);
            Assert.Equal(itCon.connectionString, lucity.ITCon.connectionString);
            Assert.Equal(amsdb, lucity.Mapping.AMSDBName);

            // The GUID passed in comes back as an uploaded inspection, even though the mapping's
            // Queries list is empty.
            AMSSyncReturnModel synced = _host.SyncAMS(itdb, "client-9", new List<string> { "guid-ml-1" });
            Assert.Equal(amsdb, synced.Name);
            Assert.Equal(AMSType.Lucity, synced.AMSType);
            Assert.Equal(new[] { "guid-ml-1" }, synced.UploadResults.UploadedInspection);

            // After the delete every lookup reports absence: false from Delete and Modify, null
            // from GetAMSConnection, and sync no longer configured.
            Assert.True(_host.DeleteAMSConnection(amsdb));
            Assert.False(_host.DeleteAMSConnection(amsdb));
            Assert.False(_host.ModifyAMSConnection(con));
            Assert.Null(_host.GetAMSConnection(amsdb));
            Assert.False(_host.AMSSyncConfigured(itdb));
        }

        [Fact]
        public void InterimMappingLifecycle()
        {
            string interim = "Interim-" + Guid.NewGuid().ToString("N");
            // Interim mappings are read and deleted by InterimDBName; the fixed InterimMappingID
            // plays no part in the lookups here.
            _host.AddInterimMapping(new InterimMappingModel { InterimMappingID = "i1", InterimDBName = interim, MasterDBName = "Master", AcceptStatus = "Accepted" });
            Assert.Equal("Accepted", _host.GetInterimMapping(interim).AcceptStatus);

            // Modify replaces the whole model, so both AcceptStatus and PurgeMoved change.
            _host.ModifyInterimMapping(new InterimMappingModel { InterimMappingID = "i1", InterimDBName = interim, MasterDBName = "Master", AcceptStatus = "Reviewed", PurgeMoved = true });
            Assert.True(_host.GetInterimMapping(interim).PurgeMoved);

            _host.DeleteInterimMapping(interim);
            Assert.Null(_host.GetInterimMapping(interim));
        }

        [Fact]
        public void AccelaOauthModelComesFromTheHostsSettings()
        {
            // Takes no argument; the scope and application ID are whatever the host was configured
            // with.
            var model = _host.GetAccelaOauthModel();

            Assert.Equal("records inspections", model.Scope);
            Assert.Equal("standin-app", model.AppInfo.applicationId);
        }
    }
}
