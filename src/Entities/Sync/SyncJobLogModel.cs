/*
 * Log structures for a sync job. A job holds project logs and AMS sync results, a project holds
 * its sync attempts, and each attempt collects timestamped messages and new ids for one asset
 * type. SyncLogModel.SyncEvent routes each message by severity and then raises UIStatusEvent. The
 * extension methods read the attempts back to judge whether a project succeeded and to gather its
 * new ids.
 */
using System;
using System.Collections.Generic;
using TalraRio.Entities.AMS;

namespace TalraRio.Entities.Sync
{
    public class SyncJobLogModel
    {
        public string LogName { get; set; }
        public bool SyncSuccess { get; set; }
        public bool EmailLog { get; set; }

        public List<SyncProjectLogModel> SyncProjectLogs { get; set; }
        public List<AMSSyncReturnModel> AMSSyncLogs { get; set; }

        public SyncJobLogModel()
        {
            SyncProjectLogs = new List<SyncProjectLogModel>();
            AMSSyncLogs = new List<AMSSyncReturnModel>();
        }
    }

    public class SyncProjectLogModel
    {
        public string SyncProjectName { get; set; }
        public List<SyncLogModel> SyncAttempts { get; set; }

        public SyncProjectLogModel(string syncProjectName)
        {
            this.SyncProjectName = syncProjectName;            
            this.SyncAttempts = new List<SyncLogModel>();
        }
    }

    public class SyncLogModel
    {
        public event UIStatusEventHandler UIStatusEvent;

        public TalraRio.Entities.ViewIT.ITAssetType AssetType { get; set; }
        public List<string> MergeResults { get; set; }
        public List<string> ErrorResults { get; set; }
        public List<string> ExceptionResults { get; set; }
        public List<string> NewIds { get; set; }

        public SyncLogModel()
        {
            MergeResults = new List<string>();
            ErrorResults = new List<string>();
            ExceptionResults = new List<string>();
            NewIds = new List<string>();
        }

        /// <summary>
        /// Wraps a plain message as a Notification with zero progress, so it always lands in
        /// MergeResults.
        /// </summary>
        public void SyncEvent(string alertMessage) 
        {
            MergeLogEventArgs errorArgs = new MergeLogEventArgs() { LogTitle = "", LogSeverity = LogSeverity.Notification, CurrentProgress = 0, TotalProgress = 0, LogMessage = alertMessage };
            this.SyncEvent(ref errorArgs);
        }

        /// <summary>
        /// Notification goes to MergeResults, Exception to ExceptionResults, and Error or
        /// EmailAlert to ErrorResults. Each entry is prefixed with a 12-hour time, for example
        /// "02:05:09 PM - message", and its AM/PM text follows the current culture.
        /// </summary>
        public void SyncEvent(ref MergeLogEventArgs errorMessage)
        {
            if (errorMessage.LogSeverity == LogSeverity.Notification)
            {
                MergeResults.Add(DateTime.Now.ToString("hh:mm:ss tt") + " - " + errorMessage.LogMessage);
            }
            else if (errorMessage.LogSeverity == LogSeverity.Exception)
            {
                ExceptionResults.Add(DateTime.Now.ToString("hh:mm:ss tt") + " - " + errorMessage.LogMessage);
            }
            else
            {
                ErrorResults.Add(DateTime.Now.ToString("hh:mm:ss tt") + " - " + errorMessage.LogMessage);
            }

            // The delegate is copied to a local before the null check, so an unsubscribe on
            // another thread between the check and the call cannot lead to invoking null.
            UIStatusEventHandler handler = UIStatusEvent;
            if (handler != null)
                handler(this, errorMessage);
        }
    }

    public static class SyncProjectLogModelExtensions
    {
        /// <summary>
        /// Returns false when there are no attempts. Otherwise it returns true unless some attempt
        /// has an exception entry, so ErrorResults alone never make a project fail.
        /// </summary>
        public static bool SyncSuccessful(this SyncProjectLogModel projectLog)
        {
            bool result = false;

            if (projectLog.SyncAttempts.Count > 0)
            {
                foreach (SyncLogModel syncAttempt in projectLog.SyncAttempts)
                {
                    if (syncAttempt.ExceptionResults.Count > 0)
                        return false;
                }

                return true;
            }

            return result;
        }

        /// <summary>
        /// Concatenates NewIds from each attempt of the given asset type in attempt order, skipping
        /// null lists and keeping duplicates. It returns an empty list when nothing matches.
        /// </summary>
        public static List<string> GetNewIds(this SyncProjectLogModel projectLog, TalraRio.Entities.ViewIT.ITAssetType assetType)
        {
            List<string> result = new List<string>();

            foreach (SyncLogModel syncAttempt in projectLog.SyncAttempts)
            {
                if (syncAttempt.AssetType == assetType && syncAttempt.NewIds != null)
                    result.AddRange(syncAttempt.NewIds);
            }

            return result;
        }
    }

}
