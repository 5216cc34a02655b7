/*
 * Data contract carrying a list of work order id strings; a null list is omitted and an empty list
 * is written.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    [DataContract()]
    public class CWWorkOrderByIds
    {
        [DataMember(Name = "WorkOrderIds", IsRequired = false, EmitDefaultValue = false)]
        public List<string> WorkOrderIds { get; set; }

    }
}
