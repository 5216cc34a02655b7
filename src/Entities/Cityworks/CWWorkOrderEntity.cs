/*
 * Describes one asset or feature attached to a work order as a data contract in which almost every
 * member is optional and is dropped from the output when left at its default value. EntityType and
 * EntityUid are the exceptions: their attributes keep the default emit behavior, so they are
 * always written, even when null. RelatedFeature has the same type as this class, so one entry can
 * nest another, and nested entries follow the same rules.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;
using System.Runtime.Serialization;


namespace TalraRio.Entities.Cityworks
{
    [DataContract]
    public class CWWorkOrderEntity
    {
        [DataMember(Name = "Address", IsRequired = false, EmitDefaultValue = false)]
        public string Address { get; set; }
        [DataMember(Name = "AttributeOIDFieldName", IsRequired = false, EmitDefaultValue = false)]
        public string AttributeOIDFieldName { get; set; }
        /// <summary>
        /// Attribute values are typed as object, so the form each one takes on the wire depends on
        /// the runtime type of the stored value.
        /// </summary>
        [DataMember(Name = "Attributes", IsRequired = false, EmitDefaultValue = false)]
        public Dictionary<string, object> Attributes { get; set; }
        [DataMember(Name = "AttributeUIDFieldName", IsRequired = false, EmitDefaultValue = false)]
        public string AttributeUIDFieldName { get; set; }
        [DataMember(Name = "EntitySid", IsRequired = false, EmitDefaultValue = false)]
        public int EntitySid { get; set; }
        [DataMember(Name = "EntityType")]
        public string EntityType { get; set; }
        [DataMember(Name = "EntityUid")]
        public string EntityUid { get; set; }
        [DataMember(Name = "FeatureId", IsRequired = false, EmitDefaultValue = false)]
        public int FeatureId { get; set; }
        [DataMember(Name = "FeatureType", IsRequired = false, EmitDefaultValue = false)]
        public string FeatureType { get; set; }
        [DataMember(Name = "FeatureUid", IsRequired = false, EmitDefaultValue = false)]
        public string FeatureUid { get; set; }
        /// <summary>
        /// Bool members such as IsBlank and WorkCompleted are sent only when true, because false is
        /// their default and is omitted.
        /// </summary>
        [DataMember(Name = "IsBlank", IsRequired = false, EmitDefaultValue = false)]
        public bool IsBlank { get; set; }
        [DataMember(Name = "LegacyId", IsRequired = false, EmitDefaultValue = false)]
        public string LegacyId { get; set; }
        [DataMember(Name = "ObjectId", IsRequired = false, EmitDefaultValue = false)]
        public int ObjectId { get; set; }
        /// <summary>
        /// A nested feature is serialized with this same contract, so its optional members are
        /// dropped under the same default-value rules.
        /// </summary>
        [DataMember(Name = "RelatedFeature", IsRequired = false, EmitDefaultValue = false)]
        public CWWorkOrderEntity RelatedFeature { get; set; }
        [DataMember(Name = "Tag", IsRequired = false, EmitDefaultValue = false)]
        public object Tag { get; set; }
        [DataMember(Name = "TileNo", IsRequired = false, EmitDefaultValue = false)]
        public string TileNo { get; set; }
        [DataMember(Name = "WarrantyDate", IsRequired = false, EmitDefaultValue = false)]
        public string WarrantyDate { get; set; }
        [DataMember(Name = "WorkCompleted", IsRequired = false, EmitDefaultValue = false)]
        public bool WorkCompleted { get; set; }
        [DataMember(Name = "WorkOrderId", IsRequired = false, EmitDefaultValue = false)]
        public string WorkOrderId { get; set; }
        /// <summary>
        /// X and Y are each dropped when they equal 0, so a point lying exactly on an axis loses
        /// that coordinate in the output.
        /// </summary>
        [DataMember(Name = "X", IsRequired = false, EmitDefaultValue = false)]
        public double X { get; set; }
        [DataMember(Name = "Y", IsRequired = false, EmitDefaultValue = false)]
        public double Y { get; set; }

    }
}
