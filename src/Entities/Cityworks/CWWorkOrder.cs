/*
 * Data contract holding the members used to create a work order: location text, custom field
 * values, five date, number and text slots, priority and status strings, people ids, a template id
 * and the entities attached to the order. Most members set EmitDefaultValue to false and so drop
 * out when at their default. Entities, EntityType and WOTemplateId keep the attribute's defaults
 * and are always written, even when null. The contract mixes nullable and non-nullable value
 * types, which changes what counts as the default: nullable Date and Num members are omitted only
 * when null, while the plain int, double and DateTime members are omitted whenever they hold zero
 * or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    [DataContract()]
    public class CWWorkOrder
    {
        [DataMember(Name = "Address", IsRequired = false, EmitDefaultValue = false)]
        public string Address { get; set; }

        [DataMember(Name = "City", IsRequired = false, EmitDefaultValue = false)]
        public string City { get; set; }

        [DataMember(Name = "Comments", IsRequired = false, EmitDefaultValue = false)]
        public string Comments { get; set; }

        /// <summary>
        /// Integer keys map to string values; a null dictionary is omitted, but an empty one is
        /// non-null and is still written.
        /// </summary>
        [DataMember(Name = "CustomFieldValues", IsRequired = false, EmitDefaultValue = false)]
        public Dictionary<int, string> CustomFieldValues { get; set; }

        /// <summary>
        /// Date1 through Date5 are nullable, so they are written only when assigned.
        /// </summary>
        [DataMember(Name = "Date1", IsRequired = false, EmitDefaultValue = false)]
        public DateTime? Date1 { get; set; }

        [DataMember(Name = "Date2", IsRequired = false, EmitDefaultValue = false)]
        public DateTime? Date2 { get; set; }
        
        [DataMember(Name = "Date3", IsRequired = false, EmitDefaultValue = false)]
        public DateTime? Date3 { get; set; }

        [DataMember(Name = "Date4", IsRequired = false, EmitDefaultValue = false)]
        public DateTime? Date4 { get; set; }

        [DataMember(Name = "Date5", IsRequired = false, EmitDefaultValue = false)]
        public DateTime? Date5 { get; set; }

        [DataMember(Name = "District", IsRequired = false, EmitDefaultValue = false)]
        public string District { get; set; }

        /// <summary>
        /// Entities has no EmitDefaultValue setting, so the list is written on every serialization
        /// and appears even when null.
        /// </summary>
        [DataMember(Name = "Entities")]
        public List<CWWorkOrderEntity> Entities { get; set; }

        /// <summary>
        /// EntityType is always written, appearing even when null, like Entities.
        /// </summary>
        [DataMember(Name = "EntityType")]
        public string EntityType { get; set; }

        [DataMember(Name = "ExpenseType", IsRequired = false, EmitDefaultValue = false)]
        public string ExpenseType { get; set; }

        /// <summary>
        /// GroupEntities is a plain bool, so it is written only when true.
        /// </summary>
        [DataMember(Name = "GroupEntities", IsRequired = false, EmitDefaultValue = false)]
        public bool GroupEntities { get; set; }

        [DataMember(Name = "Instructions", IsRequired = false, EmitDefaultValue = false)]
        public string Instructions { get; set; }

        [DataMember(Name = "MapPage", IsRequired = false, EmitDefaultValue = false)]
        public string MapPage { get; set; }

        /// <summary>
        /// Num1 through Num5 are nullable, so 0 is written and only null is omitted.
        /// </summary>
        [DataMember(Name = "Num1", IsRequired = false, EmitDefaultValue = false)]
        public double? Num1 { get; set; }

        [DataMember(Name = "Num2", IsRequired = false, EmitDefaultValue = false)]
        public double? Num2 { get; set; }
        
        [DataMember(Name = "Num3", IsRequired = false, EmitDefaultValue = false)]
        public double? Num3 { get; set; }

        [DataMember(Name = "Num4", IsRequired = false, EmitDefaultValue = false)]
        public double? Num4 { get; set; }

        [DataMember(Name = "Num5", IsRequired = false, EmitDefaultValue = false)]
        public double? Num5 { get; set; }

        [DataMember(Name = "Priority", IsRequired = false, EmitDefaultValue = false)]
        public string Priority { get; set; }

        /// <summary>
        /// ProjectedStartDate is a non-nullable DateTime, so it is omitted only when it equals
        /// DateTime.MinValue, the value a new instance starts with; any assigned date is written.
        /// </summary>
        [DataMember(Name = "ProjectedStartDate", IsRequired = false, EmitDefaultValue = false)]
        public DateTime ProjectedStartDate { get; set; }

        /// <summary>
        /// Reactive is a bool?, so false is still written and only null is omitted.
        /// </summary>
        [DataMember(Name = "Reactive", IsRequired = false, EmitDefaultValue = false)]
        public bool? Reactive { get; set; }

        /// <summary>
        /// RequestedBy, SubmitTo and Supervisor are plain ints, so each is omitted when 0; an id of
        /// 42 is written, 0 is not.
        /// </summary>
        [DataMember(Name = "RequestedBy", IsRequired = false, EmitDefaultValue = false)]
        public int RequestedBy { get; set; }

        [DataMember(Name = "Shop", IsRequired = false, EmitDefaultValue = false)]
        public string Shop { get; set; }

        [DataMember(Name = "Stage", IsRequired = false, EmitDefaultValue = false)]
        public string Stage { get; set; }

        [DataMember(Name = "Status", IsRequired = false, EmitDefaultValue = false)]
        public string Status { get; set; }

        [DataMember(Name = "StreetName", IsRequired = false, EmitDefaultValue = false)]
        public string StreetName { get; set; }

        [DataMember(Name = "SubmitTo", IsRequired = false, EmitDefaultValue = false)]
        public int SubmitTo { get; set; }

        [DataMember(Name = "Supervisor", IsRequired = false, EmitDefaultValue = false)]
        public int Supervisor { get; set; }

        /// <summary>
        /// Text1 through Text10 are strings, omitted when null and written when empty or filled.
        /// </summary>
        [DataMember(Name = "Text1", IsRequired = false, EmitDefaultValue = false)]
        public string Text1 { get; set; }

        [DataMember(Name = "Text2", IsRequired = false, EmitDefaultValue = false)]
        public string Text2 { get; set; }

        [DataMember(Name = "Text3", IsRequired = false, EmitDefaultValue = false)]
        public string Text3 { get; set; }

        [DataMember(Name = "Text4", IsRequired = false, EmitDefaultValue = false)]
        public string Text4 { get; set; }

        [DataMember(Name = "Text5", IsRequired = false, EmitDefaultValue = false)]
        public string Text5 { get; set; }

        [DataMember(Name = "Text6", IsRequired = false, EmitDefaultValue = false)]
        public string Text6 { get; set; }

        [DataMember(Name = "Text7", IsRequired = false, EmitDefaultValue = false)]
        public string Text7 { get; set; }

        [DataMember(Name = "Text8", IsRequired = false, EmitDefaultValue = false)]
        public string Text8 { get; set; }

        [DataMember(Name = "Text9", IsRequired = false, EmitDefaultValue = false)]
        public string Text9 { get; set; }

        [DataMember(Name = "Text10", IsRequired = false, EmitDefaultValue = false)]
        public string Text10 { get; set; }

        [DataMember(Name = "TileNo", IsRequired = false, EmitDefaultValue = false)]
        public string TileNo { get; set; }

        /// <summary>
        /// WOTemplateId is a string with the attribute's default settings, so it is always written,
        /// appearing even when no template id was set.
        /// </summary>
        [DataMember(Name = "WOTemplateId")]
        public string WOTemplateId { get; set; }

        /// <summary>
        /// X and Y are non-nullable doubles, so a coordinate of exactly 0.0 is omitted from the
        /// output.
        /// </summary>
        [DataMember(Name = "X", IsRequired = false, EmitDefaultValue = false)]
        public double X { get; set; }

        [DataMember(Name = "Y", IsRequired = false, EmitDefaultValue = false)]
        public double Y { get; set; }

        [DataMember(Name = "Zip", IsRequired = false, EmitDefaultValue = false)]
        public string Zip { get; set; }
    }
}
