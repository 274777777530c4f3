/*
 * Wraps the server's channel REST endpoints. Each method builds a relative URI, with the channel
 * id formatted using the invariant culture, and calls GET or POST through the async REST client.
 * It then hands the ServerResult promise to the extractor, whose selector chooses what the caller
 * receives: the payload, a JoinResult, or Nothing. The service keeps no state beyond its two
 * injected collaborators.
 */
namespace Dalvevio.ChatAndFriends.Client.Services.Implementations
{
  using System;
  using System.Globalization;

  using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
  using Dalvevio.ChatAndFriends.Interfaces.DTOs;
  using Dalvevio.Core.Compatibility.Interfaces;
  using Dalvevio.Core.Compatibility.Networking;
  using Dalvevio.Core.Compatibility.Promises;

  internal sealed class ChannelsService : IChannelsService
  {
    #region Properties

    internal IAsyncSafeRestClient RestClient { get; private set; }

    internal IServerResultExtractor ServerResultExtractor { get; private set; }

    #endregion

    #region Public methods

    public ChannelsService(IAsyncSafeRestClient restClient, IServerResultExtractor serverResultExtractor)
    {
      RestClient = restClient;
      this.ServerResultExtractor = serverResultExtractor;
    }

    public IPromise<string[]> GetChannels(string pattern)
    {
      string relativeUri = string.Format(
        CultureInfo.InvariantCulture,
        "channels");
      var serverResultPromise = RestClient.SafeGet<ServerResult<string[]>>(new Uri(relativeUri, UriKind.Relative));

      return this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetResult);
    }

    public IPromise<JoinResult> Join(string channelId)
    {
      string relativeUri = string.Format(
        CultureInfo.InvariantCulture,
        "channels/{0}/join",
        channelId);
      // The channel id is sent both in the path and as the POST body. The Join selector turns the
      // plain ServerResult into a JoinResult.
      var serverResultPromise = RestClient.SafePost<string, ServerResult>(new Uri(relativeUri, UriKind.Relative), channelId);

      return this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.Join);
    }

    public IPromise<UserData[]> GetParticipants(string channelId)
    {
      string relativeUri = string.Format(
        CultureInfo.InvariantCulture,
        "channels/{0}/participants",
        channelId);
      // The participants come back as UserData records, and the GetResult selector unwraps them
      // from the ServerResult envelope.
      var serverResultPromise = RestClient.SafeGet<ServerResult<UserData[]>>(new Uri(relativeUri, UriKind.Relative));
      
      return this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetResult);
    }

    public IPromise<Nothing> Leave(string channelId)
    {
      string uri = string.Format(
        CultureInfo.InvariantCulture,
        "channels/{0}/leave",
        channelId);
      // An empty string is posted as the body, so the channel is identified only by the path.
      var serverResultPromise = RestClient.SafePost<string, ServerResult>(new Uri(uri, UriKind.Relative), string.Empty);

      return this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetNothing);
    }

    public IPromise<Nothing> Send(string channelId, TextMessage message)
    {
      string relativeUri = string.Format(
        CultureInfo.InvariantCulture,
        "channels/{0}/send",
        channelId);
      // The whole TextMessage, including its sender and time stamps, is posted as the body. The
      // server result carries no payload, so the caller gets Nothing.
      var serverResultPromise = RestClient.SafePost<TextMessage, ServerResult>(new Uri(relativeUri, UriKind.Relative), message);

      return this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetNothing);
    }

    #endregion
  }
}
