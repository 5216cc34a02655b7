/*
 * Data contract of filter values for a work order query: flags, entity type and UIDs, a GIS
 * extent, a result cap, status lists and submit-to and task-assignee id lists. Each member is
 * written only when it differs from its default, so an instance with nothing set serializes with
 * no members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    [DataContract()]
    public class CWWorkOrderSearch
    {
        /// <summary>
        /// The bool filters here and below are written only when true; setting one to false is the
        /// same as leaving it out.
        /// </summary>
        [DataMember(Name = "ActualFinishDateIsNull", IsRequired = false, EmitDefaultValue = false)]
        public bool ActualFinishDateIsNull { get; set; }
        
        [DataMember(Name = "Canceled", IsRequired = false, EmitDefaultValue = false)]
        public bool Canceled { get; set; }
        
        [DataMember(Name = "Closed", IsRequired = false, EmitDefaultValue = false)]
        public bool Closed { get; set; }
        
        [DataMember(Name = "EntityType", IsRequired = false, EmitDefaultValue = false)]
        public string EntityType { get; set; }
        
        /// <summary>
        /// The list filters are omitted when null, but an empty list is non-null and is written as
        /// an empty collection.
        /// </summary>
        [DataMember(Name = "EntityUids", IsRequired = false, EmitDefaultValue = false)]
        public List<string> EntityUids { get; set; }
        
        [DataMember(Name = "Extent", IsRequired = false, EmitDefaultValue = false)]
        public CWGISExtent Extent { get; set; }
        
        /// <summary>
        /// A MaxResults of 0 is omitted, so the cap appears only when it is nonzero, for example
        /// 100.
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
