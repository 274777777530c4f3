// Stand-in for the Countly analytics SDK (global namespace) as the parts call it. It keeps the
// session state the calls set (server, app key, device and user, started or not) but sends and
// records no event: analytics leave this machine never, and no call fails for want of a server.
using System;
using System.Collections.Generic;

public static class Countly
{
    private static readonly object sLock = new object();

    internal static string ServerUrl { get; private set; }
    internal static string AppKey { get; private set; }
    internal static string DeviceId { get; private set; }
    internal static string AccessToken { get; private set; }
    internal static string UserId { get; private set; }
    internal static bool IsStarted { get; private set; }

    public static void Init(string serverUrl, string appKey, string deviceId, string accessToken)
    {
        if (string.IsNullOrEmpty(appKey)) throw new ArgumentException("An app key is needed", "appKey");
        lock (sLock)
        {
            ServerUrl = serverUrl;
            AppKey = appKey;
            DeviceId = deviceId;
            AccessToken = accessToken;
        }
    }

    public static void UpdateAccessToken(string accessToken)
    {
        lock (sLock) AccessToken = accessToken;
    }

    public static void Start()
    {
        lock (sLock) IsStarted = true;
    }

    public static void Stop()
    {
        lock (sLock) IsStarted = false;
    }

    public static void SetUserId(string userId)
    {
        lock (sLock) UserId = userId;
    }

    public static void RecordEvent(string key)
    {
        RecordEvent(key, null, 1, 0.0);
    }

    public static void RecordEvent(string key, int count)
    {
        RecordEvent(key, null, count, 0.0);
    }

    public static void RecordEvent(string key, int count, double sum)
    {
        RecordEvent(key, null, count, sum);
    }

    public static void RecordEvent(string key, Dictionary<string, string> segmentation, int count)
    {
        RecordEvent(key, segmentation, count, 0.0);
    }

    /// <summary>
    /// Checks the event as the SDK would take it, and then drops it: nothing is recorded.
    /// </summary>
    public static void RecordEvent(string key, Dictionary<string, string> segmentation, int count, double sum)
    {
        if (string.IsNullOrEmpty(key)) throw new ArgumentException("An event needs a key", "key");
    }
}
