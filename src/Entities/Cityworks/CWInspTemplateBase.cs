/*
 * Data contract holding an inspection template's cycle, duration, effort, rating, QA and submit-to
 * settings, each written under the name given in its DataMember attribute. Every member sets
 * EmitDefaultValue to false, so a value equal to its type's default is dropped from the output: a
 * null string, a numeric zero, false, or an enum's zero value. Because IsRequired is false, a
 * payload that lacks a member still deserializes and leaves that member at its default.
 */
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    [DataContract()]
    public class CWInspTemplateBase
    {
        /// <summary>
        /// The enum-typed members here and below are omitted whenever they hold their enum's zero
        /// value, so that value is conveyed only by its absence.
        /// </summary>
        [DataMember(Name = "CycleFrom", IsRequired = false, EmitDefaultValue = false)]
        public CWRepeatFromDate CycleFrom { get; set; }

        /// <summary>
        /// Only true is ever written, so a false here cannot be told apart from a missing member.
        /// </summary>
        [DataMember(Name = "CycleIncludeWeekends", IsRequired = false, EmitDefaultValue = false)]
        public bool CycleIncludeWeekends { get; set; }

        /// <summary>
        /// An interval of 3 is written as 3, but 0 is omitted, so a zero interval and an unset one
        /// look the same in the output.
        /// </summary>
        [DataMember(Name = "CycleIntervalNum", IsRequired = false, EmitDefaultValue = false)]
        public int CycleIntervalNum { get; set; }

        [DataMember(Name = "CycleIntervalUnit", IsRequired = false, EmitDefaultValue = false)]
        public CWRepeatIntervalUnit CycleIntervalUnit { get; set; }

        [DataMember(Name = "CycleType", IsRequired = false, EmitDefaultValue = false)]
        public CWRepeatType CycleType { get; set; }

        [DataMember(Name = "Description", IsRequired = false, EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Name = "Duration", IsRequired = false, EmitDefaultValue = false)]
        public int Duration { get; set; }

        [DataMember(Name = "DurationUnit", IsRequired = false, EmitDefaultValue = false)]
        public CWWorkDurationUnit DurationUnit { get; set; }

        /// <summary>
        /// A decimal 0m is omitted just like the int members, so any nonzero effort such as 1.5 is
        /// written and zero effort is not.
        /// </summary>
        [DataMember(Name = "Effort", IsRequired = false, EmitDefaultValue = false)]
        public decimal Effort { get; set; }

        /// <summary>
        /// A template id of 0 is not written, so this member appears in the output only for a
        /// nonzero id.
        /// </summary>
        [DataMember(Name = "InspTemplateId", IsRequired = false, EmitDefaultValue = false)]
        public int InspTemplateId { get; set; }

        [DataMember(Name = "InspTemplateName", IsRequired = false, EmitDefaultValue = false)]
        public string InspTemplateName { get; set; }

        [DataMember(Name = "PrintTemplate", IsRequired = false, EmitDefaultValue = false)]
        public string PrintTemplate { get; set; }

        [DataMember(Name = "Priority", IsRequired = false, EmitDefaultValue = false)]
        public string Priority { get; set; }

        [DataMember(Name = "QAModel", IsRequired = false, EmitDefaultValue = false)]
        public CWQASequenceModel QAModel { get; set; }

        [DataMember(Name = "RatingMethod", IsRequired = false, EmitDefaultValue = false)]
        public CWAssetRatingMethod RatingMethod { get; set; }

        /// <summary>
        /// The employee id is a plain int, so the value 0 is dropped rather than sent.
        /// </summary>
        [DataMember(Name = "SubmitToEmployeeSid", IsRequired = false, EmitDefaultValue = false)]
        public int SubmitToEmployeeSid { get; set; }

        [DataMember(Name = "SubmitToName", IsRequired = false, EmitDefaultValue = false)]
        public string SubmitToName { get; set; }

        [DataMember(Name = "WorkMonth", IsRequired = false, EmitDefaultValue = false)]
        public string WorkMonth { get; set; }
    }
}
