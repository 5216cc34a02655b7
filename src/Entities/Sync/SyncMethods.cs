/*
 * Declares the option values for syncing and a delegate for UI status events. The enums marked
 * with DataContract and EnumMember serialize over WCF by member name, so renaming a member changes
 * the wire contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TalraRio.Entities.Sync
{
    #region Enums

    [DataContract]
    public enum OverwriteOption
    {
        [EnumMember]
        Yes,
        [EnumMember]
        No,
        [EnumMember]
        Prompt
    }

    [DataContract]
    public enum SyncConstraint
    {
        [EnumMember]
        Disable,
        [EnumMember]
        All,
        [EnumMember]
        Complete,
        [EnumMember]
        Open
    }

    public enum SyncDirection
    {
        Upload,
        Download
    }
    #endregion

    #region Delegates

    public delegate void UIStatusEventHandler(object sender, MergeLogEventArgs e);

    #endregion

       
}
