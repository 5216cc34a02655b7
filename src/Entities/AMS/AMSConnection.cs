/*
 * Serializable description of one link between a named database and an asset management system. It
 * carries the database connection object, the field mapping, settings in fields prefixed CW, Acc
 * and Lucity, and token data. Under DataContract only DataMember properties are serialized, and
 * every property here is one. IServeManager accepts this type for adding and modifying, but its
 * getters return AMSMappingModel, which has no AMSDB, AccAgency or AccEnvironment members, so
 * those values are not returned when a connection is read back.
 */
using System;
using System.Runtime.Serialization;
using TalraRio.Entities.ITDB;
using TalraRio.Entities.Sync;

namespace TalraRio.Entities.AMS
{
    [DataContract]
    public class AMSConnection
    {

        [DataMember]
        public string ITDBName { get; set; }

        [DataMember]
        public ITDBConnection AMSDB { get; set; }

        [DataMember]
        public string AMSDBName { get; set; }

        /// <summary>
        /// An unassigned AMSType holds Lucity, the enum's zero value, not Unknown.
        /// </summary>
        [DataMember]
        public AMSType AMSType { get; set; }

        [DataMember]
        public IntegrationMapping Mapping { get; set; }

        [DataMember]
        public string CWEntityType { get; set; }
        
        [DataMember]
        public string CWTemplateID { get; set; }

        [DataMember]
        public string CWEntityGroup { get; set; }

        [DataMember]
        public bool AutoCreateWO { get; set; }

        [DataMember]
        public bool CWUploadInsp { get; set; }

        [DataMember]
        public string CWDBConString { get; set; }

        [DataMember]
        public bool AddViewITURL { get; set; }

        [DataMember]
        public string ViewITURL { get; set; }

        [DataMember]
        public string CustomURLField { get; set; }
        
        [DataMember]
        public string AccToken { get; set; }

        [DataMember]
        public string AccRefreshToken { get; set; }

        [DataMember]
        public string AccTokenType { get; set; }

        [DataMember]
        public string AccScope { get; set; }

        [DataMember]
        public string AccAgency { get; set; }

        [DataMember]
        public string AccEnvironment { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so an expiration that was never set reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime AccTokenExpiration { get; set; }

        [DataMember]
        public string LucityFieldType { get; set; }

        [DataMember]
        public string LucityCategoryCode { get; set; }

        [DataMember]
        public string LucityMainTask { get; set; }
        
    }
}
