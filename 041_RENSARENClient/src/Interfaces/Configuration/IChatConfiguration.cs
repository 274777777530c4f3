/*
 * Chat service settings. The timeout and polling interval are get-only TimeSpans; the key,
 * threshold, fake-service flag and URL are settable.
 */
using System;

namespace RENSAREN.Client.Interfaces.Configuration
{
    public interface IChatConfiguration
    {
        string ChatServiceAppKey { get; set; }
        int ChatMessageThreshold { get; set; }
        bool UseFakeChatService { get; set; }
        TimeSpan HttpTimeout { get; }
        TimeSpan PollingInterval { get; }
        string Url { get; set; }
    }
}
