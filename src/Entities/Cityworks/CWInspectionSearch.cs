/*
 * Carries the filter criteria for an inspection search as a data contract in which every member is
 * optional and is left out of the output when it holds its default value. Only the filters a
 * caller actually sets are sent, and a list that was never assigned stays null and is dropped.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;
using System.Runtime.Serialization;


namespace TalraRio.Entities.Cityworks
{
    [DataContract]
    public class CWInspectionSearch
    {
        /// <summary>
        /// Because EmitDefaultValue is false, a bool filter set to false is never written, so this
        /// contract can ask for true but cannot send an explicit false.
        /// </summary>
        [DataMember(Name = "ActualFinishDateIsNull", IsRequired = false, EmitDefaultValue = false)]
        public bool ActualFinishDateIsNull { get; set; }
        [DataMember(Name = "Canceled", IsRequired = false, EmitDefaultValue = false)]
        public bool Canceled { get; set; }
        [DataMember(Name = "Closed", IsRequired = false, EmitDefaultValue = false)]
        public bool Closed { get; set; }
        [DataMember(Name = "EntityType", IsRequired = false, EmitDefaultValue = false)]
        public string EntityType { get; set; }
        [DataMember(Name = "EntityUids", IsRequired = false, EmitDefaultValue = false)]
        public List<string> EntityUids { get; set; }
        [DataMember(Name = "Extent", IsRequired = false, EmitDefaultValue = false)]
        public CWGISExtent Extent { get; set; }
        /// <summary>
        /// If MaxResults is left at 0, it is omitted altogether rather than sent as a zero limit.
        /// </summary>
        [DataMember(Name = "MaxResults", IsRequired = false, EmitDefaultValue = false)]
        public int MaxResults { get; set; }
        [DataMember(Name = "Status", IsRequired = false, EmitDefaultValue = false)]
        public List<string> Status { get; set; }
        [DataMember(Name = "SubmitTo", IsRequired = false, EmitDefaultValue = false)]
        public List<int> SubmitTo { get; set; }
        [DataMember(Name = "TaskActualFinishDateIsNull", IsRequired = false, EmitDefaultValue = false)]
        public bool TaskActualFinishDateIsNull { get; set; }
        [DataMember(Name = "TaskAssignedTo", IsRequired = false, EmitDefaultValue = false)]
        public List<int> TaskAssignedTo { get; set; }
        [DataMember(Name = "TaskStatus", IsRequired = false, EmitDefaultValue = false)]
        public List<string> TaskStatus { get; set; }

    }
}
