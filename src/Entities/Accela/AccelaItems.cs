/*
 * Plain data holders for Accela connection details: token fields, application credentials and
 * agency settings. CurrentUserProfile groups a profile, a token and application info, and
 * AccelaOauthModel pairs a scope with application info. None of the types has behaviour.
 */
namespace TalraRio.Entities.Accela
{
    public class Token
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        /// <summary>
        /// Kept as a string, so any arithmetic on the lifetime needs parsing first.
        /// </summary>
        public string expires_in { get; set; }
        public string refresh_token { get; set; }
        public string scope { get; set; }
    }

    public class ApplicationInfo
    {
        public string applicationId { get; set; }
        public string applicationSecret { get; set; }
        public string applicationType { get; set; }
        public string agencyName { get; set; }
        public string agencyEnvironment { get; set; }
    }

    public class UserProfile
    {
    }

    public class CurrentUserProfile
    {
        public UserProfile userProfile { get; set; }
        public Token token { get; set; }
        public ApplicationInfo applicationInfo { get; set; }
    }

    public class AccelaOauthModel
    {
        public string Scope { get; set; }
        public ApplicationInfo AppInfo {get; set; }
    }
}
