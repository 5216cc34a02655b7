/*
 * Runs ITDBHelper, DBConnectionFactory, DBActions, ITSharedMethods, MergeSharedMethods and
 * AMSHelper against the SQL Server database that the InspectionDatabase fixture provides. xUnit
 * creates that fixture once for the class and passes the same instance to every test. A row one
 * test inserts is therefore still there for the others, which is why the actions test deletes the
 * rows it adds. Expected values such as TPL-7 and the single media path pair are the contents of
 * that database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using TalraRio.Entities.ITDB;
using Xunit;

namespace TalraRio.Tests
{
    public class DatabaseTests : IClassFixture<InspectionDatabase>
    {
        private readonly InspectionDatabase _db;

        public DatabaseTests(InspectionDatabase db)
        {
            _db = db;
        }

        [Fact]
        public void ConnectionFromAStringReadsMediaPathsAndTemplateAndKeepsThePasswordEncrypted()
        {
            // Encrypted first, because the test checks that the ITDBConnection keeps the string
            // exactly as given, encrypted password included, while still reading from the
            // database.
            string encrypted = DBConnectionFactory.EncryptDBConnectionString(_db.ConnectionString);

            ITDBConnection itCon = new ITDBHelper().CreateITDBConnection(encrypted);

            Assert.Equal(DBConnectionType.SQLServer, itCon.dbType);
            Assert.Equal(encrypted, itCon.connectionString);
            // dbPassword holds the encrypted form. Comparing it with a fresh ITCrypto.Encrypt
            // works because equal input gives equal output.
            Assert.Equal(ITCrypto.Encrypt("pw", true), itCon.dbPassword);
            Assert.Equal(_db.Name, itCon.dbName);
            // conAvilable, TemplateID and the media path are filled in here because a database
            // answered. In the ConnectionTests Access case nothing answers and they stay empty.
            Assert.True(itCon.conAvilable);
            Assert.Equal("TPL-7", itCon.TemplateID);
            ITDBAbsolutePath path = Assert.Single(itCon.dbAbsolutePaths);
            Assert.Equal(@"D:\Media\Insp", path.mediaPath);
            Assert.Equal(@"\\srv\media", path.absolutePath);
        }

        [Fact]
        public void ConnectionFromItsPartsDecryptsToReadAndReEncrypts()
        {
            // The password arrives already encrypted. The stored string equals the fixture's
            // string with its password encrypted, and the template and media path read below show
            // the decrypted password was used to connect.
            ITDBConnection itCon = new ITDBHelper().CreateITDBConnection("Field", _db.Name, InspectionDatabase.Server, "inspector", ITCrypto.Encrypt("pw", true), true);

            Assert.Equal("Field", itCon.connectionName);
            Assert.Equal(ITCrypto.Encrypt("pw", true), itCon.dbPassword);
            Assert.Equal(DBConnectionFactory.EncryptDBConnectionString(_db.ConnectionString), itCon.connectionString);
            Assert.Equal("TPL-7", itCon.TemplateID);
            Assert.Single(itCon.dbAbsolutePaths);
        }

        [Fact]
        public void ConnectionTestOpensTheStandInAndThrowsWhereNothingListens()
        {
            // Returns true when the connection opens. A failure is thrown to the caller instead of
            // being returned as false, as the next assertion shows.
            Assert.True(DBConnectionFactory.TestConnectionAvailable(_db.ITCon));

            // Nothing listens on port 1, and the short Connect Timeout keeps the failing attempt
            // to a few seconds.
            ITDBConnection nowhere = new ITDBConnection { dbType = DBConnectionType.SQLServer, connectionString = "Data Source=127.0.0.1,1;Initial Catalog=None;User Id=a;Password=b;Connect Timeout=3;" };
            // ThrowsAny accepts any subclass of DbException, such as SqlException.
            Assert.ThrowsAny<DbException>(() => DBConnectionFactory.TestConnectionAvailable(nowhere));
        }

        [Fact]
        public void DBActionsRunEachKindOfCommand()
        {
            using (DbConnection con = _db.Open())
            {
                var values = new Dictionary<string, object> { { "MH_Name", "M9" }, { "Street", "Elm" } };
                // ExecuteInsert returns the new row's ID, so two inserts of the same values get
                // consecutive IDs: if id is 10, next must be 11. Both rows are deleted near the
                // end of this test.
                int id = DBActions.ExecuteInsert(con, DBActions.BuildInsertQuery("MH", values), values);
                int next = DBActions.ExecuteInsert(con, DBActions.BuildInsertQuery("MH", values), values);
                Assert.Equal(id + 1, next);

                var byName = new Dictionary<string, object> { { "@name", "M9" } };
                // Dictionary keys carry the @ prefix used in the SQL. Both inserts named M9, so
                // COUNT gives 2.
                Assert.Equal(2, DBActions.ExecuteScalar(con, "SELECT COUNT(*) FROM MH WHERE MH_Name = @name", byName));
                // When the query finds no row, ExecuteScalar gives 0 rather than null.
                Assert.Equal(0, DBActions.ExecuteScalar(con, "SELECT MH_ID FROM MH WHERE MH_Name = 'none'", new Dictionary<string, object>()));
                // The reader is disposed before the next command runs. SqlClient allows only one
                // open reader per connection unless multiple active result sets are enabled.
                using (DbDataReader reader = DBActions.ExecuteReader(con, "SELECT MH_ID, Street FROM MH WHERE MH_Name = @name ORDER BY MH_ID", byName))
                {
                    Assert.True(reader.Read());
                    Assert.Equal(id, reader["MH_ID"]);
                    Assert.Equal("Elm", reader["Street"]);
                }
                DataTable table = DBActions.ExecuteDataTable(con, "SELECT MH_ID FROM MH WHERE MH_Name = @name", byName);
                Assert.Equal(2, table.Rows.Count);

                // ExecuteNonQuery returns the number of rows affected, 2 here. The deletion leaves
                // the shared database as the other tests expect it.
                Assert.Equal(2, DBActions.ExecuteNonQuery(con, "DELETE FROM MH WHERE MH_Name = @name", byName));
                // Errors are not caught: the provider's SqlException reaches the caller.
                Assert.Throws<System.Data.SqlClient.SqlException>(() => DBActions.ExecuteNonQuery(con, "SELECT * FROM NoSuchTable", new Dictionary<string, object>()));
            }
        }

        [Fact]
        public void FieldTypeComesFromTField()
        {
            using (DbConnection con = _db.Open())
            {
                // The type is looked up in T_Field by table and field name. A null field name
                // yields DbType.String, the same as an ordinary text field.
                Assert.Equal(DbType.Int32, ITSharedMethods.GetFieldType(con, "Inspected_Length", "MLI"));
                Assert.Equal(DbType.Boolean, ITSharedMethods.GetFieldType(con, "Joint", "MLO"));
                Assert.Equal(DbType.String, ITSharedMethods.GetFieldType(con, "ML_Name", "ML"));
                Assert.Equal(DbType.String, ITSharedMethods.GetFieldType(con, null, "ML"));
            }
        }

        [Fact]
        public void AddSyncFieldsRunAgainAddsNothingTwice()
        {
            // Runs the setup on a database that already has it, and checks that nothing is
            // duplicated. Each table still has one Merge_GUID row. There are three QC_Status combo
            // groups, one per table, each holding N and R once, so each code counts 3.
            MergeSharedMethods.AddSyncFields(_db.ConnectionString);

            using (DbConnection con = _db.Open())
            {
                var none = new Dictionary<string, object>();
                Assert.Equal(1, DBActions.ExecuteScalar(con, "SELECT COUNT(*) FROM T_Field WHERE Table_Name = 'MLI' AND Field_Name = 'Merge_GUID'", none));
                Assert.Equal(1, DBActions.ExecuteScalar(con, "SELECT COUNT(*) FROM T_Field WHERE Table_Name = 'Media' AND Field_Name = 'Merge_GUID'", none));
                Assert.Equal(3, DBActions.ExecuteScalar(con, "SELECT COUNT(*) FROM T_Field_Combo_Group WHERE ComboGroupName = 'QC_Status'", none));
                Assert.Equal(3, DBActions.ExecuteScalar(con, "SELECT COUNT(*) FROM T_Field_Combo_Code WHERE Code = 'N'", none));
                Assert.Equal(3, DBActions.ExecuteScalar(con, "SELECT COUNT(*) FROM T_Field_Combo_Code WHERE Code = 'R'", none));
                // QC_Status points at the combo group made for its table.
                Assert.Equal(1, DBActions.ExecuteScalar(con, "SELECT COUNT(*) FROM T_Field f INNER JOIN T_Field_Combo_Code c ON f.T_Field_Combo_Group_ID = c.T_Field_Combo_Group_ID WHERE f.Table_Name = 'MHI' AND f.Field_Name = 'QC_Status' AND c.Code = 'R'", none));
                // The merge log table exists and is empty. Every Media_Path row has at least one
                // of its UNC, virtual or S3 locations set.
                Assert.Equal(0, DBActions.ExecuteScalar(con, "SELECT COUNT(*) FROM Merge_Updates", none));
                Assert.Equal(0, DBActions.ExecuteScalar(con, "SELECT COUNT(*) FROM Media_Path WHERE UNC_Path IS NULL AND Virtual_Path IS NULL AND S3Bucket IS NULL", none));
            }
        }

        [Fact]
        public void OpenWorkOrdersAreSetAndListedByMergeGUID()
        {
            using (DbConnection con = _db.Open())
            {
                // Tags an inspection of asset A2 with a Merge_GUID, giving
                // OpenNewInspectionWOStatus a row to find.
                InspectionDatabase.Insert(con, "MLI", "ML_ID", _db.AssetA2, "Merge_GUID", "guid-wo-2");
            }

            // An empty GUID list changes nothing, so the new GUID is not listed yet.
            Helpers.AMSHelper.OpenNewInspectionWOStatus(_db.ITCon, new List<string>());
            Assert.DoesNotContain("guid-wo-2", Helpers.AMSHelper.GetOpenWorkOrderGUIDS(_db.ITCon));

            // The GUID that matches no row is passed over without error; only the matching
            // inspection is marked open.
            Helpers.AMSHelper.OpenNewInspectionWOStatus(_db.ITCon, new List<string> { "guid-wo-2", "guid-missing" });

            Assert.Contains("guid-wo-2", Helpers.AMSHelper.GetOpenWorkOrderGUIDS(_db.ITCon));
            // A GUID that was never passed in stays off the open list.
            Assert.DoesNotContain("guid-ml-1", Helpers.AMSHelper.GetOpenWorkOrderGUIDS(_db.ITCon));
        }
    }
}
