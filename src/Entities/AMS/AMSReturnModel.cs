/*
 * Result containers for an AMS sync run. AMSSyncReturnModel names a server and an AMS type and
 * nests one upload result and one download result, and each result is a set of string lists. None
 * of these classes has a constructor, so every list stays null until a caller assigns one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalraRio.Entities.AMS
{
    [DataContract]
    public class AMSUploadReturnModel
    {
        [DataMember]
        public List<string> UploadedInspection { get; set; }

        [DataMember]
        public List<string> CloseWO { get; set; }

        [DataMember]
        public List<string> CreatedWO { get; set; }

        [DataMember]
        public List<string> IncompleteWO { get; set; }

        [DataMember]
        public List<string> NotUploadedWO { get; set; }

        [DataMember]
        public List<string> NeedsWO { get; set; }

        [DataMember]
        public List<string> Exceptions { get; set; }

    }

    [DataContract]
    public class AMSDownloadReturnModel
    {
        [DataMember]
        public List<string> DownloadedWO { get; set; }

        [DataMember]
        public List<string> Exceptions { get; set; }
    }

    [DataContract]
    public class AMSSyncReturnModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ServerAddress { get; set; }

        [DataMember]
        public AMSType AMSType { get; set; }

        [DataMember]
        public AMSUploadReturnModel UploadResults { get; set; }

        [DataMember]
        public AMSDownloadReturnModel DownloadResults { get; set; }

    }

    /// <summary>
    /// Values run from 0 to 3 in declared order, so a default AMSType is Lucity, not Unknown.
    /// EnumMember has no Value, so each member is serialized by its name.
    /// </summary>
    [DataContract]
    public enum AMSType
    {
        [EnumMember]
        Lucity,
        [EnumMember]
        Cityworks,
        [EnumMember]
        Accela,
        [EnumMember]
        Unknown
    }
}
