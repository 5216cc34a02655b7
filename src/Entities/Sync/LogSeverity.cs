/*
 * Severity of a sync log entry. SyncLogModel.SyncEvent files Notification and Exception separately
 * and treats every other value as an error.
 */
using System;
using System.Runtime.Serialization;

namespace TalraRio.Entities.Sync
{
    [DataContract]
    public enum LogSeverity
    {
        [EnumMember]
        Notification,
        [EnumMember]
        EmailAlert,
        [EnumMember]
        Error,
        [EnumMember]
        Exception
    }
}
