/*
 * Serializable settings that link an interim database to a master database, with an accept status
 * and a flag for purging moved records.
 */
using System.Runtime.Serialization;

namespace TalraRio.Entities.Interim
{
    [DataContract]
    public class InterimMappingModel
    {
        [DataMember]
        public string InterimMappingID { get; set; }

        [DataMember]
        public string InterimDBName { get; set; }

        [DataMember]
        public string MasterDBName { get; set; }

        [DataMember]
        public string AcceptStatus { get; set; }

        [DataMember]
        public bool PurgeMoved { get; set; }
    }
}
