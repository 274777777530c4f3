using System.Collections.Generic;

namespace FENREREN.Core.Analytics
{
    /// <summary>
    /// The Countly analytics calls the SDK makes, so that it does not depend on Countly itself.
    /// </summary>
    public interface ICountly
    {
        void Init(string serverUrl, string appKey, string clientId, string accessToken);

        void UpdateAccessToken(string value);

        void Start();

        void Stop();

        void SetUserId(string userId);

        void RecordEvent(string key);

        void RecordEvent(string key, int count);

        void RecordEvent(string key, int count, double sum);

        void RecordEvent(string key, Dictionary<string, string> segmentation, int count);

        void RecordEvent(string key, Dictionary<string, string> segmentation, int count, double sum);
    }
}
