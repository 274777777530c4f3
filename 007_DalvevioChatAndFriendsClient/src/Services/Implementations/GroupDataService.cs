/*
 * Reads and writes key/value data attached to a group over REST. Set runs the value through the
 * injected group data serializer before posting it. Get fetches the group's whole dictionary of
 * strings and forwards the extracted result to the serializer to turn it back into objects.
 * Broadcast posts its data string without serializing it, and Delete removes one key. Every call
 * unwraps the server envelope through the result extractor.
 */
namespace Dalvevio.ChatAndFriends.Client.Services.Implementations
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;

  using Dalvevio.ChatAndFriends.Interfaces.DTOs;
  using Dalvevio.Core.Compatibility.Interfaces;
  using Dalvevio.Core.Compatibility.Networking;
  using Dalvevio.Core.Compatibility.Promises;

  internal sealed class GroupDataService : IGroupDataService
  {
    public GroupDataService(IAsyncSafeRestClient restClient, IServerResultExtractor serverResultExtractor,
      IGroupDataSerializer groupDataSerializer)
    {
      RestClient = restClient;
      this.ServerResultExtractor = serverResultExtractor;
      this.GroupDataSerializer = groupDataSerializer;
    }

    private IAsyncSafeRestClient RestClient { get; set; }

    private IServerResultExtractor ServerResultExtractor { get; set; }

    private IGroupDataSerializer GroupDataSerializer { get; set; }

    public IPromise<Dictionary<string, object>> Get(int groupId)
    {
      // Get is the only call here that puts the group id in the path. Set, Broadcast and Delete
      // send it inside a posted argument object.
      string relativeUri = string.Format(
        CultureInfo.InvariantCulture,
        "Groups/{0}/GetData",
        groupId);
      var serverResultPromise = RestClient.SafeGet<ServerResult<Dictionary<string, string>>>(new Uri(relativeUri, UriKind.Relative));
      // GetResult strips the ServerResult envelope and yields the raw string dictionary before any
      // deserialization happens.
      IPromise<Dictionary<string, string>> getResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetResult);
      // ForwardTo passes the extracted string dictionary to Deserialize, so the caller receives
      // the object dictionary rather than the strings.
      IPromise<Dictionary<string, object>> deserializedDataPromise = getResultPromise.ForwardTo(this.GroupDataSerializer.Deserialize);

      return deserializedDataPromise;
    }

    public IPromise<Nothing> Set(int groupId, string key, object value)
    {
      // Only the value goes through the serializer, while the group id and key are sent as given.
      var requestArgs = new SetGroupDataArgs { GroupId = groupId, Key = key, Value = this.GroupDataSerializer.Serialize(value) };
      var serverResultPromise = RestClient.SafePost<SetGroupDataArgs, ServerResult>(new Uri("Groups/SetData", UriKind.Relative), requestArgs);
      IPromise<Nothing> setResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetNothing);

      return setResultPromise;
    }

    public IPromise<Nothing> Broadcast(int groupId, string data)
    {
      // Unlike Set, the data string is posted exactly as passed, with no serialization step.
      var requestArgs = new BroadcastDataArgs { GroupId = groupId, Data = data };
      var serverResultPromise = RestClient.SafePost<BroadcastDataArgs, ServerResult>(new Uri("Groups/Broadcast", UriKind.Relative), requestArgs);
      IPromise<Nothing> setResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetNothing);

      return setResultPromise;
    }

    public IPromise<Nothing> Delete(int groupId, string key)
    {
      var requestArgs = new DeleteGroupDataArgs { GroupId = groupId, Key = key };
      // Deletion names only the group and the key. The server returns no payload, so the caller
      // gets Nothing.
      var serverResultPromise = RestClient.SafePost<DeleteGroupDataArgs, ServerResult>(new Uri("Groups/DeleteData", UriKind.Relative), requestArgs);
      IPromise<Nothing> setResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetNothing);

      return setResultPromise;
    }
  }
}
