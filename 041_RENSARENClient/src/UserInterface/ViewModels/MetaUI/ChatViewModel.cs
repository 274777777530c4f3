/*
 * Manages channel view models over one chat session. Joining a channel creates a channel view
 * model and caches it by name, and later joins and lookups reuse it. Leaving disposes it, drops it
 * from the cache and raises ChannelLeft. Predefined messages are sent through a channel view
 * model, and their icons are looked up in the chat data by index. Disposing this object disposes
 * the session it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay.MasterImage;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.Core.Compability.Logging;
using Void = RENSAREN.Core.Compability.Interfaces.Utilities.Void;


namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{

	public class ChatViewModel : IChatViewModel, IDisposable
    {

        private readonly ISession mSession;
        private readonly int mMessageLimit;
        private readonly ChatData mChatData;
        private readonly IMasterImageRemoteLookupUtility mMasterImageLookup;
        /// <summary>
        /// Backing field for ChannelLeft; null until a handler is added.
        /// </summary>
        private Action<string> mChannelLeftDelegate;

        public event Action<string> ChannelLeft
        {
            add { mChannelLeftDelegate += value; }
            remove { mChannelLeftDelegate -= value; }
        }

        private readonly IDictionary<string, IChatChannelViewModel> mChannelContexts = new Dictionary<string, IChatChannelViewModel>();


        public ChatViewModel(ISession session, int messageLimit,IMasterImageRemoteLookupUtility masterImageLookup, ChatData chatData)
        {
            mChatData = chatData;
            mSession = session;
            mMessageLimit = messageLimit;
            mMasterImageLookup = masterImageLookup;

			// Disconnect and reconnect are only logged; joined channels stay cached.
			mSession.SubscribeForDisconnected( () => Logger.Info("Chat disconnected!") );
			mSession.SubscribeForReconnected( () => Logger.Info("Chat reconnected!") );
        }


        public IChatChannelViewModel GetChatChannelViewModel(string channelName)
        {
            if (mChannelContexts.ContainsKey(channelName))
                return mChannelContexts[channelName];
            
            // Throws for names never joined or already left. It also throws while a join is still
            // pending, because the cache is filled only when the join promise resolves.
            throw new InvalidOperationException("ChannelContext is not (yet) available!");
        }


        #region IChatViewModel implementation


        public ISession Session
        {
            get { return mSession; }
        }

        public IPromise<Nothing> SendPredefinedMessage(int index, IChatChannelViewModel chatChannelViewModel)
        {
            return chatChannelViewModel.SendPredefinedMessage(index);
        }

        public IPromise<IChatChannelViewModel> JoinChannel(string channelName)
        {
			if (mChannelContexts.ContainsKey(channelName))
				return new Promise<IChatChannelViewModel>().Set( mChannelContexts[channelName] );

			// ForwardTo maps the joined IChannel through OnChannelJoined, which caches it. A
			// second join for the same name before the first resolves calls the session again.
			return mSession.JoinChannel (channelName).ForwardTo<IChannel, IChatChannelViewModel>(OnChannelJoined);
        }

        private IChatChannelViewModel OnChannelJoined(IChannel channel)
        {
            ChatChannelViewModel chatChannelViewModel = new ChatChannelViewModel(mChatData, mSession, mMasterImageLookup, mMessageLimit, channel);
            // Keyed by the name in the channel's description, which is the key later lookups and
            // LeaveChannel use; a repeated key replaces the earlier entry.
            mChannelContexts[channel.Description.Name] = chatChannelViewModel;
            return chatChannelViewModel;
        }

		public IPromise<Nothing> LeaveChannel(string channelName)
		{
		    if (mChannelContexts.ContainsKey(channelName))
		    {
		        mChannelContexts[channelName].Dispose();
		        mChannelContexts.Remove(channelName);
		        if (mChannelLeftDelegate != null)
		            mChannelLeftDelegate(channelName);
		    }

		    // Resolves immediately, whether or not the channel was joined.
		    return new Promise<Nothing>().Set(new Nothing());
		}

        public void Dispose()
        {
            mSession.Dispose();
        }

        public string LookupTexturePathForPredefinedMessage(int index)
        {
            // Single throws InvalidOperationException if no entry, or more than one, has this
            // index.
            return mChatData.PredefinedChatMessageData.Single(p => p.Index == index).Icon;
        }

        #endregion
    }


}
