/*
 * Data contract with a single work order id and a list of work order ids, either of which may be
 * set; each is omitted from the output while null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    [DataContract()]
    public class CWWorkOrderEntities
    {
        [DataMember(Name = "WorkOrderId", IsRequired = false, EmitDefaultValue = false)]
        public string WorkOrderId { get; set; }

        [DataMember(Name = "WorkOrderIds", IsRequired = false, EmitDefaultValue = false)]
        public List<string> WorkOrderIds { get; set; }
    }
}
