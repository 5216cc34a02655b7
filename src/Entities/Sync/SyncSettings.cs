/*
 * Declares serializable data shapes for a sync feature. SyncSettings holds match field lists,
 * unique-field names, two parallel groups of transfer options, mail and schedule values, and
 * master connections. SyncTransferSettings is a plain class carrying a single set of those
 * transfer options. MergeLogEventArgs carries a log entry with progress counts, and QueryParamItem
 * describes one query parameter. The types hold data only and have no methods, so there is no call
 * order or shared state here, and checking values is left to the code that fills and reads them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TalraRio.Entities.ITDB;

namespace TalraRio.Entities.Sync
{
    /// <summary>
    /// DataContractSerializer writes only properties marked DataMember, so a new property added
    /// here without the attribute is silently dropped from saved or transmitted settings.
    /// </summary>
    [DataContract]
    public class SyncSettings
    {
        [DataMember]
        public string ClientID { get; set; }

        /// <summary>
        /// The three match lists have no initializer, so they are null on a new instance. They also
        /// stay null when deserialized data lacks them, because the serializer does not run
        /// constructors, so readers must check for null.
        /// </summary>
        [DataMember]
        public List<string> MLMatch { get; set; }
        [DataMember]
        public List<string> MHMatch { get; set; }
        [DataMember]
        public List<string> LMatch { get; set; }

        [DataMember]
        public string MLUnique { get; set; }
        [DataMember]
        public string MLIUnique { get; set; }
        [DataMember]
        public string MHUnique { get; set; }
        [DataMember]
        public string MHIUnique { get; set; }
        [DataMember]
        public string LUnique { get; set; }
        [DataMember]
        public string LIUnique { get; set; }
        [DataMember]
        public bool TransferAssociated { get; set; }
        [DataMember]
        public bool AutoConfirm { get; set; }
        [DataMember]
        public bool AutoConfirmField { get; set; }

        #region ULSync

        /// <summary>
        /// The UL and DL regions mirror each other member for member, so a setting added to one
        /// direction needs its counterpart in the other to keep the groups parallel.
        /// </summary>
        [DataMember]
        public SyncConstraint ULSyncConstraint { get; set; }

        [DataMember]
        public MatchAction ULMatchHandling { get; set; }

        [DataMember]
        public OverwriteOption ULOverwriteMedia { get; set; }

        [DataMember]
        public bool ULCopySnapShot { get; set; }
        [DataMember]
        public bool ULCopyVideo { get; set; }
        [DataMember]
        public bool ULCopyReport { get; set; }
        [DataMember]
        public bool ULFileCheck { get; set; }

        #endregion

        #region DLSync

        [DataMember]
        public SyncConstraint DLSyncConstraint { get; set; }

        [DataMember]
        public MatchAction DLMatchHandling { get; set; }

        [DataMember]
        public OverwriteOption DLOverwriteMedia { get; set; }

        [DataMember]
        public bool DLCopySnapShot { get; set; }
        [DataMember]
        public bool DLCopyVideo { get; set; }
        [DataMember]
        public bool DLCopyReport { get; set; }
        [DataMember]
        public bool DLFileCheck { get; set; }

        #endregion

        [DataMember]
        public bool DefaultMediaPath { get; set; }

        [DataMember]
        public bool VerifyMedia { get; set; }

        [DataMember]
        public bool EnableEmail { get; set; }
        [DataMember]
        public bool UseSSL { get; set; }
        [DataMember]
        public string MailServer { get; set; }
        /// <summary>
        /// MailPort is zero when never set, and nothing here checks that it falls in a valid port
        /// range.
        /// </summary>
        [DataMember]
        public int MailPort { get; set; }
        [DataMember]
        public string MailUsername { get; set; }
        [DataMember]
        public string MailPassword { get; set; }
        [DataMember]
        public string MailFrom { get; set; }
        [DataMember]
        public string MailTo { get; set; }

        [DataMember]
        public bool SyncML { get; set; }
        [DataMember]
        public bool SyncMH { get; set; }
        [DataMember]
        public bool SyncL { get; set; }

        /// <summary>
        /// Schedule values are kept as free strings, and nothing here parses or validates their
        /// format.
        /// </summary>
        [DataMember]
        public string SyncFrequency { get; set; }
        [DataMember]
        public string SyncDay { get; set; }
        [DataMember]
        public string SyncStartTime { get; set; }
        [DataMember]
        public string SyncEndTime { get; set; }

        [DataMember]
        public bool DownloadOpenWO { get; set; }
        [DataMember]
        public bool UploadComplete { get; set; }
        [DataMember]
        public bool PurgeMoved { get; set; }

        [DataMember]
        public List<ITDBConnection> MasterConnections { get; set; }
        
    }

    /// <summary>
    /// This class has no DataContract attributes. It holds one copy of the options that
    /// SyncSettings keeps per direction, alongside the match lists, TransferAssociated, PurgeMoved
    /// and VerifyMedia.
    /// </summary>
    public class SyncTransferSettings
    {
        public List<string> MatchML { get; set; }
        public List<string> MatchMH { get; set; }
        public List<string> MatchL { get; set; }

        public MatchAction MatchAction { get; set; }

        public OverwriteOption MediaAction { get; set; }

        public bool TransferAssociated { get; set; }

        public bool FileCheck { get; set; }

        public bool PurgeMoved { get; set; }

        public bool CopySnapshot { get; set; }
        public bool CopyVideo { get; set; }
        public bool CopyReport { get; set; }       

        public bool VerifyMedia { get; set; }       
    }

    [DataContract]
    public class MergeLogEventArgs : EventArgs
    {
        [DataMember]
        public LogSeverity LogSeverity { get; set; }
        [DataMember]
        public string LogTitle { get; set; }
        [DataMember]
        public string LogMessage { get; set; }
        /// <summary>
        /// The two progress counts are not tied together here, so a reader computing a fraction
        /// such as 3 of 12 must guard against a TotalProgress of zero.
        /// </summary>
        [DataMember]
        public int CurrentProgress { get; set; }
        [DataMember]
        public int TotalProgress { get; set; }
    }

    [DataContract]
    public class QueryParamItem
    {
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public FieldType FieldType { get; set; }
        /// <summary>
        /// Operator is stored as given, with no check against a fixed set of operators.
        /// </summary>
        [DataMember]
        public string Operator { get; set; }
        /// <summary>
        /// Value is typed as object, so DataContractSerializer can carry it only when its runtime
        /// type is a primitive or a registered known type.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
    }
}//end namespace
