/*
 * Data contract listing the work order members that can be changed, keyed by WorkOrderId, with
 * each member written under its DataMember name. Almost all value-type members are nullable and
 * set EmitDefaultValue to false, so only members given a value are serialized, and an explicit
 * zero or false is still written because only null counts as the default. The exceptions are
 * SuppressCycle, a plain bool that is written only when true, and WorkOrderId, which keeps the
 * attribute's defaults and is therefore always written. A caller fills in WorkOrderId plus just
 * the members to change, and everything left null stays out of the output.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    [DataContract()]
    public class CWUpdateWorkOrder
    {
        [DataMember(Name = "Account", IsRequired = false, EmitDefaultValue = false)]
        public string Account { get; set; }

        /// <summary>
        /// Nullable dates are omitted while null; any assigned DateTime, including an early one, is
        /// written.
        /// </summary>
        [DataMember(Name = "ActualFinishDate", IsRequired = false, EmitDefaultValue = false)]
        public DateTime? ActualFinishDate { get; set; }

        [DataMember(Name = "ActualStartDate", IsRequired = false, EmitDefaultValue = false)]
        public DateTime? ActualStartDate { get; set; }

        [DataMember(Name = "Address", IsRequired = false, EmitDefaultValue = false)]
        public string Address { get; set; }

        /// <summary>
        /// CompletedBy is an int?, so null omits it and 0 is still written as 0, unlike the plain
        /// int ids in the other contracts.
        /// </summary>
        [DataMember(Name = "CompletedBy", IsRequired = false, EmitDefaultValue = false)]
        public int? CompletedBy { get; set; }

        /// <summary>
        /// The dictionary maps integer keys to string values; a null dictionary is omitted, and an
        /// empty one is non-null and is therefore still written.
        /// </summary>
        [DataMember(Name = "CustomFieldValues", IsRequired = false, EmitDefaultValue = false)]
        public Dictionary<int, string> CustomFieldValues { get; set; }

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
        /// Effort is a decimal?, so setting it to 0 writes a zero and leaving it null omits it.
        /// </summary>
        [DataMember(Name = "Effort", IsRequired = false, EmitDefaultValue = false)]
        public decimal? Effort { get; set; }

        [DataMember(Name = "ExpenseType", IsRequired = false, EmitDefaultValue = false)]
        public string ExpenseType { get; set; }

        [DataMember(Name = "Location", IsRequired = false, EmitDefaultValue = false)]
        public string Location { get; set; }

        [DataMember(Name = "MapPage", IsRequired = false, EmitDefaultValue = false)]
        public string MapPage { get; set; }

        /// <summary>
        /// Num1 through Num5 are nullable, so setting Num1 to 0 writes 0 while leaving it null
        /// omits the member.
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
        /// The int? members Project, SubmitTo and Supervisor follow the same rule: null omits them
        /// and any integer, including 0, is written.
        /// </summary>
        [DataMember(Name = "Project", IsRequired = false, EmitDefaultValue = false)]
        public int? Project { get; set; }

        /// <summary>
        /// Projected start and finish dates are nullable like the other dates and are written only
        /// when assigned.
        /// </summary>
        [DataMember(Name = "ProjectedFinishDate", IsRequired = false, EmitDefaultValue = false)]
        public DateTime? ProjectedFinishDate { get; set; }

        [DataMember(Name = "ProjectedStartDate", IsRequired = false, EmitDefaultValue = false)]
        public DateTime? ProjectedStartDate { get; set; }

        /// <summary>
        /// Reactive is a bool?, so false is written and only null is omitted.
        /// </summary>
        [DataMember(Name = "Reactive", IsRequired = false, EmitDefaultValue = false)]
        public bool? Reactive { get; set; }

        [DataMember(Name = "Shop", IsRequired = false, EmitDefaultValue = false)]
        public string Shop { get; set; }

        /// <summary>
        /// Stage and Status are strings, omitted only when null; an empty string is still written.
        /// </summary>
        [DataMember(Name = "Stage", IsRequired = false, EmitDefaultValue = false)]
        public string Stage { get; set; }

        [DataMember(Name = "Status", IsRequired = false, EmitDefaultValue = false)]
        public string Status { get; set; }

        [DataMember(Name = "StreetName", IsRequired = false, EmitDefaultValue = false)]
        public string StreetName { get; set; }

        [DataMember(Name = "SubmitTo", IsRequired = false, EmitDefaultValue = false)]
        public int? SubmitTo { get; set; }

        [DataMember(Name = "Supervisor", IsRequired = false, EmitDefaultValue = false)]
        public int? Supervisor { get; set; }

        /// <summary>
        /// Unlike the nullable members, SuppressCycle is a plain bool, so false is dropped and only
        /// true is written.
        /// </summary>
        [DataMember(Name = "SuppressCycle", IsRequired = false, EmitDefaultValue = false)]
        public bool SuppressCycle { get; set; }

        /// <summary>
        /// Text1 through Text10 are omitted while null and written otherwise, including empty
        /// strings.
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
        /// UnitsAccomplished is a double?, so 0 is written and null is not; its description string
        /// is omitted only when null.
        /// </summary>
        [DataMember(Name = "UnitsAccomplished", IsRequired = false, EmitDefaultValue = false)]
        public double? UnitsAccomplished { get; set; }

        [DataMember(Name = "UnitsAccomplishedDescription", IsRequired = false, EmitDefaultValue = false)]
        public string UnitsAccomplishedDescription { get; set; }

        /// <summary>
        /// This member has no IsRequired or EmitDefaultValue settings, so the attribute's defaults
        /// apply and it is written on every serialization, appearing even when WorkOrderId is null.
        /// </summary>
        [DataMember(Name = "WorkOrderId")]
        public string WorkOrderId { get; set; }
    }
}
