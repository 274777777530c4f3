// Default values that are common across platforms
namespace FENREREN.Core.Utils{
    /// <summary>
    /// Every member is const, so each caller has its values compiled in, and a change needs those
    /// callers to be rebuilt.
    /// </summary>
    internal class ConfigurationUtils{
		//Filecache key to store the data
		internal const string PN_FILECACHE_KEY = "FENREREN_PushNotifications";
		internal const string USER_PROFILE_FILECACHE_KEY = "USER_PROFILE_STORAGE_KEY";
        internal const string INT = "int";
        internal const string FLOAT = "float";
        internal const string STRING = "string";
        internal const string OBJECT = "object";
		/// <summary>
		/// Changing a value here changes the literal every caller receives. Renaming the constant
		/// leaves the value unchanged.
		/// </summary>
		internal const string ANON_USER_ID = "anonymous_id";
		internal const string FENREREN_ID = "fenreren_id";
		internal const string DEVICE_IDS = "deviceIds";
		internal const string USER_AGENT = "userAgent";
		internal const string PP_END_POINT_ID = "notificationId";
		internal const string PP_SUBSCRIBED = "groupSubscribed";
		internal const string SDK_VERSION = "1.0.4";
		internal const string SDK_HASH = "1dfe3aa";


    }



}
