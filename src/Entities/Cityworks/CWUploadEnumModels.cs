/*
 * Serializable enumerations of upload options for the Cityworks entities. No EnumMember sets a
 * Value, so the data contract serializer writes each member's name exactly as spelled, for example
 * NUll, ADATE or D. Renaming a member therefore changes the value written to and read from
 * serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    [DataContract]
    public enum CWWorkOrderOutputType
    {
        [EnumMember]
        WorkOrder,
        [EnumMember]
        Map,
        [EnumMember]
        WorkOrderAndMap
    }

    /// <summary>
    /// NUll is declared first and so is the zero value, which fields of this type take by default.
    /// The same holds for NUll in CWWorkDurationUnit and CWAssetRatingMethod and for Null in
    /// CWEntityType.
    /// </summary>
    [DataContract]
    public enum CWQASequenceModel
    {
        [EnumMember]
        NUll,
        [EnumMember]
        Linear,
        [EnumMember]
        Branch
    }

    [DataContract]
    public enum CWRepeatType
    {
        [EnumMember]
        Never,
        [EnumMember]
        Once,
        [EnumMember]
        Every
    }

    [DataContract]
    public enum CWRepeatFromDate
    {
        [EnumMember]
        ADATE,
        [EnumMember]
        PROJSTARTDATE,
        [EnumMember]
        ACTUALFINISHDATE
    }

    /// <summary>
    /// The one-letter members are serialized as those letters. D is the zero value, so an
    /// unassigned field of this type serializes as D.
    /// </summary>
    [DataContract]
    public enum CWRepeatIntervalUnit
    {
        [EnumMember]
        D,
        [EnumMember]
        W,
        [EnumMember]
        M,
        [EnumMember]
        Y
    }

    [DataContract]
    public enum CWWorkDurationUnit
    {
        [EnumMember]
        NUll,
        [EnumMember]
        H,
        [EnumMember]
        D,
    }

    [DataContract]
    public enum CWRateAddMethod
    {
        [EnumMember]
        Percent,
        [EnumMember]
        Fixed
    }

    [DataContract]
    public enum CWWorkOrderStage
    {
        [EnumMember]
        PROPOSED,
        [EnumMember]
        ACTUAL
    }

    [DataContract]
    public enum CWWorkOrderExpenseType
    {
        [EnumMember]
        MAINT,
        [EnumMember]
        CIP
    }

    [DataContract]
    public enum CWEntityType
    {
        [EnumMember]
        Null,
        [EnumMember]
        Feature,
        [EnumMember]
        Object,
        [EnumMember]
        Other
    }

    [DataContract]
    public enum CWAssetRatingMethod
    {
        [EnumMember]
        NUll,
        [EnumMember]
        CONDITIONRATING,
        [EnumMember]
        SIDEWALKRATING,
        [EnumMember]
        TREEDAMAGERATING
    }
}
