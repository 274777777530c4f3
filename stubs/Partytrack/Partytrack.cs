// Stand-in for the Partytrack ad-tracking SDK (global namespace) as the parts call it. It keeps
// the app id, key and configuration it is given, and sends and records no payment or event.
using System;
using System.Collections.Generic;

public static class Partytrack
{
    /// <summary>
    /// Configuration key under which setConfigure stores the client (user) id.
    /// </summary>
    public const string ClientID = "client_id";

    private static readonly Dictionary<string, string> sConfiguration = new Dictionary<string, string>();

    internal static int AppId { get; private set; }
    internal static string AppKey { get; private set; }
    internal static bool IsStarted { get; private set; }

    public static void start(int appId, string appKey)
    {
        lock (sConfiguration)
        {
            AppId = appId;
            AppKey = appKey;
            IsStarted = true;
        }
    }

    public static void setConfigure(string key, string value)
    {
        if (key == null) throw new ArgumentNullException("key");
        lock (sConfiguration) sConfiguration[key] = value;
    }

    internal static string GetConfiguration(string key)
    {
        lock (sConfiguration)
        {
            string value;
            return sConfiguration.TryGetValue(key, out value) ? value : null;
        }
    }

    /// <summary>
    /// Checks the payment as the SDK would take it, and then drops it: nothing is sent.
    /// </summary>
    public static void sendPayment(string itemName, int itemCount, string currency, double price)
    {
        if (string.IsNullOrEmpty(itemName)) throw new ArgumentException("A payment needs an item name", "itemName");
    }
}
