/*
 * Serializable action choices. Update is the zero value and therefore the default.
 */
using System.Runtime.Serialization;

namespace TalraRio.Entities.Sync
{
    [DataContract]
    public enum MatchAction
    {
        [EnumMember]
        Update,
        [EnumMember]
        Discard,
        [EnumMember]
        AddNew
    }
}
