/*
 * Serializable data contract that pairs an entity type and a list of entity UIDs with one work
 * order id; any member left null is left out of the serialized output.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    [DataContract()]
    public class CWAddWorkOrderEntities
    {
        [DataMember(Name = "EntityType", IsRequired = false, EmitDefaultValue = false)]
        public string EntityType { get; set; }

        [DataMember(Name = "EntityUids", IsRequired = false, EmitDefaultValue = false)]
        public List<string> EntityUids { get; set; }

        [DataMember(Name = "WorkOrderId", IsRequired = false, EmitDefaultValue = false)]
        public string WorkOrderId { get; set; }
    }
}
