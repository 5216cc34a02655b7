/*
 * Serializable kinds of connection. The trailing numbers are the implicit values, so inserting a
 * member would shift every later value.
 */
using System.Runtime.Serialization;

namespace TalraRio.Entities.ITDB
{
    [DataContract]
    public enum DBConnectionType
    {
        [EnumMember]
        Access,        // 0
        [EnumMember]
        SQLServer,   // 1
        [EnumMember]
        Cityworks,    // 2
        [EnumMember]
        Lucity,     // 3
        [EnumMember]
        Accela,      // 4
        [EnumMember]
        Cobra,       // 5
        [EnumMember]
        Directory    // 6
    }
}
