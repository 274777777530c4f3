/*
 * Represents one joined chat channel, tied to a SessionContext that supplies the account id, the
 * clock, the dispatcher, the web services and the joined-channel bookkeeping. At construction it
 * subscribes to the session dispatcher for text messages and raises MessageReceived for those
 * addressed to its own name. SendMessage posts outgoing text through the channels web service.
 * Leave drops the subscription first, then asks the server to leave, and only in the continuation
 * removes the channel from the session's joined set and channel cache.
 */
namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
  using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
  using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
  using Dalvevio.Core.Compatibility.Promises;

  using System;

  internal sealed class Channel : IChannel, IDisposable
  {
    /// <summary>
    /// Backing delegate for MessageReceived. It is null until the first handler is added and
    /// becomes null again after the last one is removed.
    /// </summary>
    private EventHandler<MessageReceivedEventArgs> mMessageReceivedEventHandler;

    /// <summary>
    /// Dispatcher subscription created in the constructor. Disposing it stops
    /// DispatchMessageReceived from being called.
    /// </summary>
    private readonly IDisposable mMessageReceivedSubscription;

    private readonly SessionContext mSessionContext;

    #region IChannel members

    public IChannelDescription Description { get; private set; }

    public event EventHandler<MessageReceivedEventArgs> MessageReceived
    {
      add { mMessageReceivedEventHandler += value; }
      remove { mMessageReceivedEventHandler -= value; }
    }

    #endregion

    internal Channel(IChannelDescription description, SessionContext sessionContext)
    {
      Description = description;
      mSessionContext = sessionContext;
      mMessageReceivedSubscription = mSessionContext.Dispatcher.Subscribe<TextMessage>(DispatchMessageReceived);
    }

    /// <summary>
    /// The dispatcher calls this for every TextMessage in the session, so messages for other
    /// channels are skipped by comparing ChannelId with this channel's name.
    /// </summary>
    private void DispatchMessageReceived(TextMessage textMessage)
    {
      if (textMessage.ChannelId != Description.Name)
      {
        return;
      }

      if (mMessageReceivedEventHandler == null)
      {
        return;
      }

      mMessageReceivedEventHandler(this, new MessageReceivedEventArgs(textMessage));
    }

    public IPromise<Nothing> SendMessage(string message)
    {
      // The message is stamped with the sender's account id and with both local and UTC time taken
      // from the session's time provider.
      TextMessage textMessage = new TextMessage(message)
      {
        FromUserId = mSessionContext.AccountId,
        ChannelId = Description.Name,
        SenderLocalTime = mSessionContext.TimeProvider.Now,
        SenderUtcTime = mSessionContext.TimeProvider.UtcNow
      };

      return mSessionContext.WebServices.Channels.Send(Description.Name, textMessage);
    }

    public IPromise<Nothing> Leave()
    {
      // The subscription is dropped before the server call is made, so no further messages are
      // raised from here on, whatever the leave request returns.
      mMessageReceivedSubscription.Dispose();

      // The local bookkeeping runs inside the Then continuation of the server leave call, not
      // immediately.
      return mSessionContext.WebServices.Channels.Leave(Description.Name)
        .Then(x =>
        {
          mSessionContext.JoinedChannels.Remove(Description.Name);
          mSessionContext.ChannelsCache.Remove(c => c.Name == Description.Name);
        });
    }

    public void Dispose()
    {
      // Starts a leave and does not return its promise, so code that must wait for leaving to
      // finish should call Leave directly.
      Leave();
    }
  }
}
