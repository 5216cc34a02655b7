/*
 * Defines a data contract for one work order record and maps each property to the wire name in its
 * DataMember attribute. As with the inspection record, no member sets EmitDefaultValue, so
 * defaults are written out: 0 for numbers, false for flags, null for strings and the zero value of
 * each enum type. Dates stay as strings and pass through without parsing. Several members use enum
 * types declared elsewhere, so their wire form follows those types' own definitions. The class has
 * no behavior; callers fill it before sending or read it after receiving.
 */
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    /// <summary>
    /// Serialization is opt-in, so only members that carry a DataMember attribute travel on the
    /// wire.
    /// </summary>
    [DataContract]
    public class CWWorkOrderBase
    {
        [DataMember(Name = "AcctNum")]
        public string AcctNum { get; set; }
        [DataMember(Name = "ActualFinishDate")]
        public string ActualFinishDate { get; set; }
        [DataMember(Name = "ActualStartDate")]
        public string ActualStartDate { get; set; }
        [DataMember(Name = "ApplyToEntity")]
        public string ApplyToEntity { get; set; }
        [DataMember(Name = "AssetGroup")]
        public string AssetGroup { get; set; }
        /// <summary>
        /// The Cancel flag is independent of CancelledBy, CancelReason and DateCancelled, and
        /// nothing in this class keeps them consistent, so setting one does not fill in the others.
        /// </summary>
        [DataMember(Name = "Cancel")]
        public bool Cancel { get; set; }
        [DataMember(Name = "CancelledBy")]
        public string CancelledBy { get; set; }
        [DataMember(Name = "CancelReason")]
        public string CancelReason { get; set; }
        [DataMember(Name = "ContractorName")]
        public string ContractorName { get; set; }
        /// <summary>
        /// The contractor id and the name beside it are separate fields, so changing one leaves the
        /// other as it was.
        /// </summary>
        [DataMember(Name = "ContractorSid")]
        public int ContractorSid { get; set; }
        [DataMember(Name = "ContractWOId")]
        public string ContractWOId { get; set; }
        [DataMember(Name = "ContrBillable")]
        public bool ContrBillable { get; set; }
        [DataMember(Name = "CreatedByCycle")]
        public bool CreatedByCycle { get; set; }
        /// <summary>
        /// CycleFrom, CycleIntervalNum, CycleIntervalUnit and CycleType together describe a repeat,
        /// with the count as an int and the other parts as enums; an unset repeat is still written,
        /// as 0 with each enum at its zero value.
        /// </summary>
        [DataMember(Name = "CycleFrom")]
        public CWRepeatFromDate CycleFrom { get; set; }
        [DataMember(Name = "CycleIntervalNum")]
        public int CycleIntervalNum { get; set; }
        [DataMember(Name = "CycleIntervalUnit")]
        public CWRepeatIntervalUnit CycleIntervalUnit { get; set; }
        [DataMember(Name = "CycleType")]
        public CWRepeatType CycleType { get; set; }
        /// <summary>
        /// Date1 to Date5, Num1 to Num5 and Text1 to Text10 are numbered slots whose meaning this
        /// class does not fix.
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
        [DataMember(Name = "DatePrinted")]
        public string DatePrinted { get; set; }
        [DataMember(Name = "DateSubmitTo")]
        public string DateSubmitTo { get; set; }
        [DataMember(Name = "DateSubmitToOpen")]
        public string DateSubmitToOpen { get; set; }
        [DataMember(Name = "DateToBePrinted")]
        public string DateToBePrinted { get; set; }
        [DataMember(Name = "DateWOClosed")]
        public string DateWOClosed { get; set; }
        [DataMember(Name = "Description")]
        public string Description { get; set; }
        [DataMember(Name = "District")]
        public string District { get; set; }
        [DataMember(Name = "DomainId")]
        public int DomainId { get; set; }
        /// <summary>
        /// Like every enum member here, this one is written even when never assigned, using its
        /// zero value, so leaving it unset still sends a value.
        /// </summary>
        [DataMember(Name = "ExpenseType")]
        public CWWorkOrderExpenseType ExpenseType { get; set; }
        [DataMember(Name = "FromDate")]
        public string FromDate { get; set; }
        [DataMember(Name = "InitiateDate")]
        public string InitiateDate { get; set; }
        [DataMember(Name = "InitiatedBy")]
        public string InitiatedBy { get; set; }
        /// <summary>
        /// IsClosed is stored on its own, apart from DateWOClosed and WOClosedBy, so a closed flag
        /// with no closing date or closer is possible in this contract.
        /// </summary>
        [DataMember(Name = "IsClosed")]
        public bool IsClosed { get; set; }
        [DataMember(Name = "IsReactive")]
        public bool IsReactive { get; set; }
        [DataMember(Name = "LegalBillable")]
        public bool LegalBillable { get; set; }
        [DataMember(Name = "Location")]
        public string Location { get; set; }
        [DataMember(Name = "LockedByDesktopUser")]
        public string LockedByDesktopUser { get; set; }
        [DataMember(Name = "MapPage")]
        public string MapPage { get; set; }
        [DataMember(Name = "MapTemplateName")]
        public string MapTemplateName { get; set; }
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
        [DataMember(Name = "NumDaysBefore")]
        public int NumDaysBefore { get; set; }
        [DataMember(Name = "PrimaryContractId")]
        public int PrimaryContractId { get; set; }
        [DataMember(Name = "Priority")]
        public string Priority { get; set; }
        [DataMember(Name = "ProjectName")]
        public string ProjectName { get; set; }
        [DataMember(Name = "ProjectSid")]
        public int ProjectSid { get; set; }
        [DataMember(Name = "ProjFinishDate")]
        public string ProjFinishDate { get; set; }
        [DataMember(Name = "ProjStartDate")]
        public string ProjStartDate { get; set; }
        [DataMember(Name = "RequestedBy")]
        public string RequestedBy { get; set; }
        [DataMember(Name = "Resolution")]
        public string Resolution { get; set; }
        [DataMember(Name = "ScheduleDate")]
        public string ScheduleDate { get; set; }
        [DataMember(Name = "Shop")]
        public string Shop { get; set; }
        [DataMember(Name = "SourceWOId")]
        public string SourceWOId { get; set; }
        [DataMember(Name = "Stage")]
        public CWWorkOrderStage Stage { get; set; }
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        [DataMember(Name = "StreetName")]
        public string StreetName { get; set; }
        /// <summary>
        /// SubmitTo is a string here, while the search contract's SubmitTo filter is a list of
        /// ints, so a value cannot move between the two without conversion.
        /// </summary>
        [DataMember(Name = "SubmitTo")]
        public string SubmitTo { get; set; }
        [DataMember(Name = "SubmitToOpenBy")]
        public string SubmitToOpenBy { get; set; }
        [DataMember(Name = "Supervisor")]
        public string Supervisor { get; set; }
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
        [DataMember(Name = "TransToWOId")]
        public string TransToWOId { get; set; }
        [DataMember(Name = "Unattached")]
        public bool Unattached { get; set; }
        [DataMember(Name = "UnitsAccompDesc")]
        public string UnitsAccompDesc { get; set; }
        [DataMember(Name = "UnitsAccompDescLock")]
        public bool UnitsAccompDescLock { get; set; }
        [DataMember(Name = "UnitsAccomplished")]
        public double UnitsAccomplished { get; set; }
        [DataMember(Name = "UpdateMap")]
        public bool UpdateMap { get; set; }
        [DataMember(Name = "WOAddress")]
        public string WOAddress { get; set; }
        [DataMember(Name = "WOCategory")]
        public string WOCategory { get; set; }
        [DataMember(Name = "WOClosedBy")]
        public string WOClosedBy { get; set; }
        /// <summary>
        /// WOCost is stored as its own value; nothing in this class adds the equipment, labor,
        /// material or permit costs into it.
        /// </summary>
        [DataMember(Name = "WOCost")]
        public double WOCost { get; set; }
        [DataMember(Name = "WOCustFieldCatId")]
        public int WOCustFieldCatId { get; set; }
        [DataMember(Name = "WOEquipCost")]
        public double WOEquipCost { get; set; }
        [DataMember(Name = "WOLaborCost")]
        public double WOLaborCost { get; set; }
        [DataMember(Name = "WOMapScale")]
        public int WOMapScale { get; set; }
        [DataMember(Name = "WOMatCost")]
        public double WOMatCost { get; set; }
        [DataMember(Name = "WOOutput")]
        public CWWorkOrderOutputType WOOutput { get; set; }
        /// <summary>
        /// WOPermitCost is a decimal, unlike the double cost fields around it, so C# requires an
        /// explicit cast before it can be combined with them in arithmetic.
        /// </summary>
        [DataMember(Name = "WOPermitCost")]
        public decimal WOPermitCost { get; set; }
        [DataMember(Name = "WorkCompletedBy")]
        public string WorkCompletedBy { get; set; }
        /// <summary>
        /// Like SourceWOId, TransToWOId and ContractWOId, this id is a string, so ids are compared
        /// as text, not as numbers.
        /// </summary>
        [DataMember(Name = "WorkOrderId")]
        public string WorkOrderId { get; set; }
        /// <summary>
        /// The template id is a string here, whereas the inspection record holds InspTemplateId as
        /// an int.
        /// </summary>
        [DataMember(Name = "WOTemplateId")]
        public string WOTemplateId { get; set; }
        /// <summary>
        /// WOXCoordinate and WOYCoordinate are always written, so an unset pair goes out as 0,0.
        /// </summary>
        [DataMember(Name = "WOXCoordinate")]
        public double WOXCoordinate { get; set; }
        [DataMember(Name = "WOYCoordinate")]
        public double WOYCoordinate { get; set; }

    }

}
