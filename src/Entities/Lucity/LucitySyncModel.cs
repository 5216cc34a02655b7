/*
 * Extends AMSSyncModel with six more settings, carried as plain properties with no logic of their
 * own.
 */
using TalraRio.Entities.AMS;

namespace TalraRio.Entities.Lucity
{
    public class LucitySyncModel : AMSSyncModel
    {
        public bool AlmeTroFieldLookup { get; set; }
        public string CategoryCode { get; set; }
        public string ActivityCode { get; set; }
        public bool AutoCreateWO { get; set; }
        public string ClientID { get; set; }
        public bool DownloadWO { get; set; }
    }
}
