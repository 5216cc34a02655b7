/*
 * Employee record exchanged with the remote work order server as a data contract, so the
 * serializer maps each property to the wire member of the same name. Each decimal pay rate travels
 * next to a CWRateAddMethod field, and both are sent together.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;

namespace TalraRio.Entities.Cityworks
{
    /// <summary>
    /// Only members marked DataMember are serialized, and each Name matches its property name, so
    /// renaming a property leaves the wire name unchanged.
    /// </summary>
    [DataContract]
    public class CWEmployeeBase
    {
        [DataMember(Name = "AdDomain")]
        public string AdDomain { get; set; }

        /// <summary>
        /// BenefitRate is paired with BenefitType below. The same rate-and-type pattern repeats for
        /// the holiday, other, overhead, overtime, shift differential and standby rates.
        /// </summary>
        [DataMember(Name = "BenefitRate")]
        public decimal BenefitRate { get; set; }

        [DataMember(Name = "BenefitType")]
        public CWRateAddMethod BenefitType { get; set; }

        [DataMember(Name = "DefaultImgPath")]
        public string DefaultImgPath { get; set; }

        /// <summary>
        /// The numeric ids are value types. If the incoming data leaves one out, it stays 0 and
        /// cannot be told apart from a real 0.
        /// </summary>
        [DataMember(Name = "DomainId")]
        public int DomainId { get; set; }

        [DataMember(Name = "Email")]
        public string Email { get; set; }

        [DataMember(Name = "EmailReq")]
        public string EmailReq { get; set; }

        [DataMember(Name = "EmployeeId")]
        public string EmployeeId { get; set; }

        /// <summary>
        /// EmployeeSid and Id are separate members, so a caller must pick the one the remote call
        /// expects.
        /// </summary>
        [DataMember(Name = "EmployeeSid")]
        public int EmployeeSid { get; set; }

        [DataMember(Name = "FirstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "FullName")]
        public string FullName { get; set; }

        [DataMember(Name = "HolidayRate")]
        public decimal HolidayRate { get; set; }

        [DataMember(Name = "HolidayType")]
        public CWRateAddMethod HolidayType { get; set; }

        [DataMember(Name = "HourlyRate")]
        public decimal HourlyRate { get; set; }

        [DataMember(Name = "Id")]
        public int Id { get; set; }

        /// <summary>
        /// When the member is absent on input, this stays false, so a missing flag reads as
        /// inactive.
        /// </summary>
        [DataMember(Name = "IsActive")]
        public bool IsActive { get; set; }

        [DataMember(Name = "LastName")]
        public string LastName { get; set; }

        [DataMember(Name = "LoginName")]
        public string LoginName { get; set; }

        [DataMember(Name = "MapServiceId")]
        public int MapServiceId { get; set; }

        [DataMember(Name = "MiddleInitial")]
        public string MiddleInitial { get; set; }

        [DataMember(Name = "Organization")]
        public string Organization { get; set; }

        [DataMember(Name = "OtherRate")]
        public decimal OtherRate { get; set; }

        [DataMember(Name = "OtherRateType")]
        public CWRateAddMethod OtherRateType { get; set; }

        [DataMember(Name = "OverheadRate")]
        public decimal OverheadRate { get; set; }

        [DataMember(Name = "OverheadType")]
        public CWRateAddMethod OverheadType { get; set; }

        [DataMember(Name = "OvertimeRate")]
        public decimal OvertimeRate { get; set; }

        [DataMember(Name = "OvertimeType")]
        public CWRateAddMethod OvertimeType { get; set; }

        [DataMember(Name = "Pager")]
        public string Pager { get; set; }

        /// <summary>
        /// Serialized like every other member, so it is included whenever this object is written
        /// out.
        /// </summary>
        [DataMember(Name = "Password")]
        public string Password { get; set; }

        [DataMember(Name = "ShiftDiffRate")]
        public decimal ShiftDiffRate { get; set; }

        [DataMember(Name = "ShiftDiffType")]
        public CWRateAddMethod ShiftDiffType { get; set; }

        [DataMember(Name = "StandbyRate")]
        public decimal StandbyRate { get; set; }

        [DataMember(Name = "StandbyType")]
        public CWRateAddMethod StandbyType { get; set; }

        [DataMember(Name = "Title")]
        public string Title { get; set; }

        [DataMember(Name = "WorkPhone")]
        public string WorkPhone { get; set; }
    }
}
