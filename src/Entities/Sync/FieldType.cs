/*
 * Serializable kinds of field data type. String is the zero value and therefore the default.
 */
using System;
using System.Runtime.Serialization;

namespace TalraRio.Entities.Sync
{
    [DataContract]
    public enum FieldType
    {
        [EnumMember]
        String,
        [EnumMember]
        Int,
        [EnumMember]
        DateTime,
        [EnumMember]
        Value
    }
}
