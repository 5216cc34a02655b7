/*
 * Defines a data contract for one inspection record, and each property travels under the exact
 * wire name given in its DataMember attribute. Only members marked DataMember take part in
 * data-contract serialization. None of them sets EmitDefaultValue, so unset values are still
 * written out: 0 for numbers, false for flags and null for strings. Dates are plain strings, so
 * nothing here parses or converts them and their text passes through unchanged. The class has no
 * logic; callers fill its auto-properties before sending or read them after receiving.
 */
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    /// <summary>
    /// DataContract makes serialization opt-in, so a property added later without a DataMember
    /// attribute is left off the wire without any error.
    /// </summary>
    [DataContract]
    public class CWInspectionBase
    {
        /// <summary>
        /// Held as a string, so the caller parses it, and an empty string and a null value stay
        /// distinct.
        /// </summary>
        [DataMember(Name = "ActFinishDate")]
        public string ActFinishDate { get; set; }
        [DataMember(Name = "Cancel")]
        public bool Cancel { get; set; }
        [DataMember(Name = "CancelledBy")]
        public string CancelledBy { get; set; }
        [DataMember(Name = "CancelReason")]
        public string CancelReason { get; set; }
        [DataMember(Name = "ClosedBy")]
        public string ClosedBy { get; set; }
        [DataMember(Name = "CloseSR")]
        public bool CloseSR { get; set; }
        /// <summary>
        /// The rating is a double while the score beside it is an int, so only the rating can hold
        /// a fractional value.
        /// </summary>
        [DataMember(Name = "CondRating")]
        public double CondRating { get; set; }
        [DataMember(Name = "CondScore")]
        public int CondScore { get; set; }
        /// <summary>
        /// Date1 to Date5, like Num1 to Num5 and Text1 to Text10 below, are numbered slots whose
        /// meaning this class does not fix; whatever they hold comes from the data exchanged.
        /// </summary>
        [DataMember(Name = "Date1")]
        public string Date1 { get; set; }
        [DataMember(Name = "Date2")]
        public string Date2 { get; set; }
        [DataMember(Name = "Date3")]
        public string Date3 { get; set; }
        [DataMember(Name = "Date4")]
        public string Date4 { get; set; }
        [DataMember(Name = "Date5")]
        public string Date5 { get; set; }
        [DataMember(Name = "DateCancelled")]
        public string DateCancelled { get; set; }
        [DataMember(Name = "DateClosed")]
        public string DateClosed { get; set; }
        [DataMember(Name = "DateSubmitTo")]
        public string DateSubmitTo { get; set; }
        [DataMember(Name = "District")]
        public string District { get; set; }
        /// <summary>
        /// An integer id that was never set is written as 0, and an id absent from incoming data is
        /// read as 0, so 0 cannot be told apart from "no value" in this contract.
        /// </summary>
        [DataMember(Name = "DomainId")]
        public int DomainId { get; set; }
        [DataMember(Name = "EntitySid")]
        public int EntitySid { get; set; }
        [DataMember(Name = "EntityType")]
        public string EntityType { get; set; }
        [DataMember(Name = "EntityUid")]
        public string EntityUid { get; set; }
        [DataMember(Name = "FeatureId")]
        public int FeatureId { get; set; }
        [DataMember(Name = "FeatureType")]
        public string FeatureType { get; set; }
        [DataMember(Name = "FeatureUid")]
        public string FeatureUid { get; set; }
        [DataMember(Name = "ForemanRecomnd")]
        public string ForemanRecomnd { get; set; }
        [DataMember(Name = "InitiateDate")]
        public string InitiateDate { get; set; }
        [DataMember(Name = "InitiatedBy")]
        public string InitiatedBy { get; set; }
        [DataMember(Name = "InspDate")]
        public string InspDate { get; set; }
        [DataMember(Name = "InspectedBy")]
        public string InspectedBy { get; set; }
        [DataMember(Name = "InspectionId")]
        public int InspectionId { get; set; }
        [DataMember(Name = "InspTemplateId")]
        public int InspTemplateId { get; set; }
        [DataMember(Name = "InspTemplateName")]
        public string InspTemplateName { get; set; }
        /// <summary>
        /// InspX and InspY are doubles that are always written, so an unset pair goes out as 0,0
        /// rather than being left out.
        /// </summary>
        [DataMember(Name = "InspX")]
        public double InspX { get; set; }
        [DataMember(Name = "InspY")]
        public double InspY { get; set; }
        [DataMember(Name = "IsClosed")]
        public bool IsClosed { get; set; }
        [DataMember(Name = "Location")]
        public string Location { get; set; }
        [DataMember(Name = "MapPage")]
        public string MapPage { get; set; }
        [DataMember(Name = "Num1")]
        public double Num1 { get; set; }
        [DataMember(Name = "Num2")]
        public double Num2 { get; set; }
        [DataMember(Name = "Num3")]
        public double Num3 { get; set; }
        [DataMember(Name = "Num4")]
        public double Num4 { get; set; }
        [DataMember(Name = "Num5")]
        public double Num5 { get; set; }
        [DataMember(Name = "ObservationSum")]
        public string ObservationSum { get; set; }
        [DataMember(Name = "Priority")]
        public string Priority { get; set; }
        [DataMember(Name = "PrjFinishDate")]
        public string PrjFinishDate { get; set; }
        [DataMember(Name = "PrjStartDate")]
        public string PrjStartDate { get; set; }
        [DataMember(Name = "RepairsMade")]
        public string RepairsMade { get; set; }
        [DataMember(Name = "RequestId")]
        public int RequestId { get; set; }
        [DataMember(Name = "Resolution")]
        public string Resolution { get; set; }
        [DataMember(Name = "Shop")]
        public string Shop { get; set; }
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        [DataMember(Name = "StreetName")]
        public string StreetName { get; set; }
        [DataMember(Name = "SubmitToEmployeeSid")]
        public int SubmitToEmployeeSid { get; set; }
        [DataMember(Name = "SubmitToName")]
        public string SubmitToName { get; set; }
        [DataMember(Name = "Text1")]
        public string Text1 { get; set; }
        [DataMember(Name = "Text2")]
        public string Text2 { get; set; }
        [DataMember(Name = "Text3")]
        public string Text3 { get; set; }
        [DataMember(Name = "Text4")]
        public string Text4 { get; set; }
        [DataMember(Name = "Text5")]
        public string Text5 { get; set; }
        [DataMember(Name = "Text6")]
        public string Text6 { get; set; }
        [DataMember(Name = "Text7")]
        public string Text7 { get; set; }
        [DataMember(Name = "Text8")]
        public string Text8 { get; set; }
        [DataMember(Name = "Text9")]
        public string Text9 { get; set; }
        [DataMember(Name = "Text10")]
        public string Text10 { get; set; }
        [DataMember(Name = "TileNo")]
        public string TileNo { get; set; }
        [DataMember(Name = "UpdateMap")]
        public bool UpdateMap { get; set; }
        /// <summary>
        /// Kept as a string, unlike the integer InspectionId and RequestId, so it is compared as
        /// text, and leading zeros or non-numeric ids survive unchanged.
        /// </summary>
        [DataMember(Name = "WorkOrderId")]
        public string WorkOrderId { get; set; }

    }
}
