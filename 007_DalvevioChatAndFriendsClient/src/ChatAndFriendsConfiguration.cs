namespace Dalvevio.ChatAndFriends.Client
{
  using System;

  using Dalvevio.Core.Compatibility.Annotations;

  /// <summary>
  /// A settings object describing various parts of ChatAndFriends client library.
  /// </summary>
  [DataOnlyObject]
  public sealed class ChatAndFriendsConfiguration
  {
    /// <summary>
    /// Interval at which the client polls the server to "pull" new messages.
    /// </summary>
    public TimeSpan PollingInterval { get; set; }

    /// <summary>
    /// Timeout applied to every HTTP RESTish call made by the client.
    /// </summary>
    public TimeSpan HttpTimeout { get; set; }

    /// <summary>
    /// ChatAndFriends server's base url, without a trailing slash, e.g. "http://203.0.113.10:9080/path/to/ChatAndFriends"
    /// </summary>
    public Uri Url { get; set; }
  }
}
