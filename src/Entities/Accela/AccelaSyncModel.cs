/*
 * Extends the shared sync model with the credentials and target values needed for one sync against
 * the Accela service.
 */
using TalraRio.Entities.AMS;
namespace TalraRio.Entities.Accela
{
    /// <summary>
    /// Adds plain string settings only; none are checked or defaulted here, so any of them may be
    /// null.
    /// </summary>
    public class AccelaSyncModel : AMSSyncModel
    {
        public string Token { get; set; }
        public string AppID { get; set; }
        public string AppSecret { get; set; }
        public string Agency { get; set; }
        public string Environment { get; set; }
        public string AppType { get; set; }
        public string ClientID { get; set; }
    }
}
