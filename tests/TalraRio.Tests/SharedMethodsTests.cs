/*
 * Tests helpers that need no database: insert query text, file-name timestamps, connection type
 * detection, list copying, SyncLogModel sorting messages by severity, the project success rule,
 * and putting a ViewIT URL into a named text field on work order entities.
 */
using System;
using System.Collections.Generic;
using TalraRio.Entities.Cityworks;
using TalraRio.Entities.ITDB;
using TalraRio.Entities.Sync;
using TalraRio.Entities.ViewIT;
using Xunit;

namespace TalraRio.Tests
{
    public class SharedMethodsTests
    {
        [Fact]
        public void InsertQueryNamesEachFieldAndParameter()
        {
            var fields = new Dictionary<string, object> { { "ML_Name", "A1" }, { "Street", "Main" } };

            // Parameters are @ plus the field name, in dictionary order. InspectionDatabase.Insert
            // relies on this by passing the same dictionary as the values.
            Assert.Equal("INSERT INTO ML (ML_Name, Street) VALUES (@ML_Name, @Street)", DBActions.BuildInsertQuery("ML", fields));
        }

        [Fact]
        public void FileNameDateTimeHasNoColons()
        {
            // Both DateTime and parsable text give hyphens in the date, an underscore, and dots in
            // place of colons.
            Assert.Equal("2013-01-28_14.54.55", ITSharedMethods.GetFileNameDateTime(new DateTime(2013, 1, 28, 14, 54, 55)));
            Assert.Equal("2013-01-28_14.54.55", ITSharedMethods.GetFileNameDateTime("2013-01-28 14:54:55"));
            // Text that is no date comes back unchanged.
            Assert.Equal("not:a:date", ITSharedMethods.GetFileNameDateTime("not:a:date"));
        }

        [Fact]
        public void SharedConnectionTypeAndObservableCollection()
        {
            // A Jet provider string gives Access, and a string with no provider gives SQLServer.
            Assert.Equal(DBConnectionType.Access, ITSharedMethods.GetConnectionType("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=a.mdb;"));
            Assert.Equal(DBConnectionType.SQLServer, ITSharedMethods.GetConnectionType("Data Source=S1;Initial Catalog=Insp;"));
            // Items keep their order.
            Assert.Equal(new[] { "b", "a" }, ITSharedMethods.GetObservableCollection(new List<string> { "b", "a" }));
        }

        [Fact]
        public void SyncEventSortsMessagesBySeverity()
        {
            var log = new SyncLogModel();
            var raised = new List<LogSeverity>();
            log.UIStatusEvent += (sender, e) => raised.Add(e.LogSeverity);

            // The string overload is logged as a Notification and goes to MergeResults.
            log.SyncEvent("merged 2 rows");
            var error = new MergeLogEventArgs { LogSeverity = LogSeverity.Error, LogMessage = "bad row" };
            log.SyncEvent(ref error);
            var alert = new MergeLogEventArgs { LogSeverity = LogSeverity.EmailAlert, LogMessage = "mail" };
            log.SyncEvent(ref alert);
            var exception = new MergeLogEventArgs { LogSeverity = LogSeverity.Exception, LogMessage = "crash" };
            log.SyncEvent(ref exception);

            Assert.EndsWith(" - merged 2 rows", Assert.Single(log.MergeResults));
            // Error and EmailAlert messages both land in ErrorResults.
            Assert.Equal(2, log.ErrorResults.Count);
            Assert.EndsWith(" - crash", Assert.Single(log.ExceptionResults));
            // Every severity raises UIStatusEvent, in call order.
            Assert.Equal(new[] { LogSeverity.Notification, LogSeverity.Error, LogSeverity.EmailAlert, LogSeverity.Exception }, raised.ToArray());
        }

        [Fact]
        public void ProjectSyncSucceedsOnlyWithAttemptsAndNoExceptions()
        {
            var project = new SyncProjectLogModel("P1");
            // A project with no attempts is not successful.
            Assert.False(project.SyncSuccessful());

            var ml = new SyncLogModel { AssetType = ITAssetType.ML, NewIds = new List<string> { "g1", "g2" } };
            var mh = new SyncLogModel { AssetType = ITAssetType.MH, NewIds = new List<string> { "g3" } };
            // An attempt with null NewIds is allowed. GetNewIds is expected to return g1 and g2
            // for ML, taking nothing from this attempt.
            var ml2 = new SyncLogModel { AssetType = ITAssetType.ML, NewIds = null };
            project.SyncAttempts.AddRange(new[] { ml, mh, ml2 });
            Assert.True(project.SyncSuccessful());
            Assert.Equal(new[] { "g1", "g2" }, project.GetNewIds(ITAssetType.ML));

            mh.SyncEvent("only a notification");
            Assert.True(project.SyncSuccessful());
            var exception = new MergeLogEventArgs { LogSeverity = LogSeverity.Exception, LogMessage = "x" };
            mh.SyncEvent(ref exception);
            // One Exception message in any attempt makes the whole project fail.
            Assert.False(project.SyncSuccessful());
        }

        [Fact]
        public void ViewITURLGoesIntoTheNamedTextField()
        {
            var workOrder = new CWWorkOrder();
            var update = new CWUpdateWorkOrder();

            workOrder.AddViewITURL("Text3", "http://view/1");
            update.AddViewITURL("Text10", "http://view/2");
            // A lowercase name sets no field and throws nothing, so Text1 stays null.
            update.AddViewITURL("text1", "ignored");

            Assert.Equal("http://view/1", workOrder.Text3);
            Assert.Equal("http://view/2", update.Text10);
            Assert.Null(update.Text1);
        }
    }
}
