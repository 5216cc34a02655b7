/*
 * Data contract carrying one work order id string, which is omitted from the output when null.
 */
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    [DataContract()]
    public class CWWorkOrderById
    {
        [DataMember(Name = "WorkOrderId", IsRequired = false, EmitDefaultValue = false)]
        public string WorkOrderId { get; set; }
    }
}
