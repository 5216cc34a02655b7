/*
 * Checks merge log review against this class's own database. The test writes MLI rows with a new
 * reason plus Merge_Updates rows that record the old and new values, reads them through
 * GetMergeLog, approves one GUID and rejects two with SubmitLogItems, and then clears some with
 * ClearLogItems. The expected outcome is that approval keeps the new value, rejection writes
 * Current_Value back to the MLI row with the same Merge_GUID, and a log row with no matching MLI
 * row stays pending.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Xunit;

namespace TalraRio.Tests
{
    public class MergeLogTests : IClassFixture<InspectionDatabase>
    {
        private readonly InspectionDatabase _db;

        public MergeLogTests(InspectionDatabase db)
        {
            _db = db;
        }

        /// <summary>
        /// Reads the stored reason of the MLI row with this merge GUID over a new connection.
        /// </summary>
        private string Reason(string guid)
        {
            using (DbConnection con = _db.Open())
            {
                using (DbDataReader reader = DBActions.ExecuteReader(con, "SELECT Reason_of_Inspection FROM MLI WHERE Merge_GUID = @guid", new Dictionary<string, object> { { "@guid", guid } }))
                {
                    reader.Read();
                    return reader["Reason_of_Inspection"].ToString();
                }
            }
        }

        [Fact]
        public void ApprovingKeepsTheNewValueAndRejectingWritesTheCurrentValueBack()
        {
            using (DbConnection con = _db.Open())
            {
                // A merge wrote Complaint over Routine in both inspections and logged it.
                foreach (string guid in new[] { "guid-approve", "guid-reject" })
                {
                    InspectionDatabase.Insert(con, "MLI", "ML_ID", _db.AssetA2, "Reason_of_Inspection", "Complaint", "Merge_GUID", guid);
                    InspectionDatabase.Insert(con, "Merge_Updates", "Table_Name", "MLI", "Field_Name", "Reason_of_Inspection", "Current_Value", "Routine", "New_Value", "Complaint", "Merge_Date", DateTime.Now, "Update_Action", "Update", "Merge_GUID", guid);
                }
                // No MLI row carries guid-gone, so rejecting this log row has nothing to write
                // back to.
                InspectionDatabase.Insert(con, "Merge_Updates", "Table_Name", "MLI", "Field_Name", "Reason_of_Inspection", "Current_Value", "Routine", "New_Value", "Other", "Merge_Date", DateTime.Now, "Update_Action", "Update", "Merge_GUID", "guid-gone");
            }
            // The count of 3 holds because this class gets its own fresh database with an empty
            // log. DefaultView supplies the DataRowView items that SubmitLogItems and
            // ClearLogItems take.
            DataView log = new ITDBMethods().GetMergeLog(_db.ITCon).DefaultView;
            Assert.Equal(3, log.Count);
            // Filters the view loaded above, so the later ClearLogItems call also gets these same
            // row views.
            Func<string, List<DataRowView>> rows = guid => log.Cast<DataRowView>().Where(r => (string)r["Merge_GUID"] == guid).ToList();

            MergeSharedMethods.SubmitLogItems(rows("guid-approve"), _db.ITCon, true);
            MergeSharedMethods.SubmitLogItems(rows("guid-reject").Concat(rows("guid-gone")).ToList(), _db.ITCon, false);

            Assert.Equal("Complaint", Reason("guid-approve"));
            Assert.Equal("Routine", Reason("guid-reject"));
            DataTable reviewed = new ITDBMethods().GetMergeLog(_db.ITCon);
            Func<string, DataRow> logRow = guid => reviewed.Rows.Cast<DataRow>().Single(r => (string)r["Merge_GUID"] == guid);
            // Approved is 1 for the approved row and 0 for the rejected one, and the rejected row
            // also gets a review date.
            Assert.Equal(1, Convert.ToInt32(logRow("guid-approve")["Approved"]));
            Assert.Equal(0, Convert.ToInt32(logRow("guid-reject")["Approved"]));
            Assert.NotEqual(DBNull.Value, logRow("guid-reject")["Review Date"]);
            // No row matched, so the log row stays pending.
            Assert.Equal(DBNull.Value, logRow("guid-gone")["Review Date"]);

            // The pending guid-gone row is cleared along with the approved one, so only the
            // rejected row remains.
            MergeSharedMethods.ClearLogItems(rows("guid-approve").Concat(rows("guid-gone")).ToList(), _db.ITCon);

            Assert.Equal("guid-reject", Assert.Single(new ITDBMethods().GetMergeLog(_db.ITCon).Rows.Cast<DataRow>())["Merge_GUID"]);
        }
    }
}
