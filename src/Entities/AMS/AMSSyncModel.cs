/*
 * Base settings for a sync run: field mapping, two database connections, and a list of new record
 * IDs.
 */
using System.Collections.Generic;
namespace TalraRio.Entities.AMS
{
    /// <summary>
    /// Abstract, so each concrete sync model adds its own server-specific settings on top of these
    /// shared members.
    /// </summary>
    public abstract class AMSSyncModel
    {
        public AMSMappingModel Mapping { get; set; }
        public ITDB.ITDBConnection AMSCon { get; set; }
        public ITDB.ITDBConnection ITCon { get; set; }

        public List<string> NewIDs { get; set; }
    }
}
