/*
 * Describes a channel by its name and keeps a caching observable list of its participants. The
 * cache is seeded with the session's own user and given a delegate that fetches this channel's
 * participants. A dispatcher subscription then keeps the list current: it adds the user on Added
 * and removes by account id on Deleted.
 */
namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
  using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
  using Dalvevio.ChatAndFriends.Client.Collections;
  using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
  using Dalvevio.Core.Compatibility.Collections;

  internal sealed class ChannelDescription : IChannelDescription
  {
    public string Name { get; private set; }

    public IObservableEnumerable<IUser> Participants
    {
      get
      {
        return mParticipantsCache;
      }
    }

    private readonly ICachingObservableEnumerable<IUser> mParticipantsCache;

    private readonly SessionContext mSessionContext;

    internal ChannelDescription(string name, SessionContext sessionContext)
    {
      mSessionContext = sessionContext;
      Name = name;
      mParticipantsCache = InitializeParticipantsCache(sessionContext);
    }

    private ICachingObservableEnumerable<IUser> InitializeParticipantsCache(SessionContext sessionContext)
    {
      // The seed holds only the current account's user. The delegate asks the model objects
      // fetcher for the participants of this name.
      ICachingObservableEnumerable<IUser> participantsCache = mSessionContext.Services.ObservableEnumerableFactory.CreateCaching(
        new IUser[] { mSessionContext.Session.GetUser(mSessionContext.Session.AccountId) },
        () => sessionContext.ModelObjectsFetcher.GetParticipants(Name));

      mSessionContext.Dispatcher.Subscribe<ChannelParticipantListChangedMessage>(m =>
      {
        // Participant changes for every channel arrive here, and only those whose ChannelName
        // equals this Name are applied.
        if (m.ChannelName != Name)
        {
          return;
        }

        // Any action other than Added or Deleted falls through the switch and leaves the cache
        // unchanged.
        switch (m.Action)
        {
          case NotifyCollectionChangedAction.Added:
            mParticipantsCache.Add(new[] { mSessionContext.Session.GetUser(m.AccountId) });
            break;
          case NotifyCollectionChangedAction.Deleted:
            mParticipantsCache.Remove(x => x.AccountId == m.AccountId);
            break;
        }
      });

      return participantsCache;
    }
  }
}
