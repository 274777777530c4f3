/*
 * A chat view model that does nothing. Every asynchronous call returns a promise that is already
 * set, channel lookups and joins return a new NullChatChannelViewModel, and Session is a
 * NullChatSession. Code that needs an IChatViewModel can run without a chat service.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.ChatAndFriends.Client.Api;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Core.Compability.Interfaces.Utilities;
using Void = RENSAREN.Core.Compability.Interfaces.Utilities.Void;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class NullChatViewModel : IChatViewModel
    {
        public void Dispose()
        {
        }

        /// <summary>
        /// Holds the handlers added through the ChannelLeft event; this class never invokes them.
        /// </summary>
        private Action<string> mChannelLeftDelegate;

        public IPromise<Nothing> LeaveChannel(string channelName)
        {
            return new Promise<Nothing>().Set(new Nothing());
        }

        public IChatChannelViewModel GetChatChannelViewModel(string channelName)
        {
            // Each call makes a new instance, so two lookups of the same channel return different
            // objects.
            return new NullChatChannelViewModel();
        }

        /// <summary>
        /// A session that has no friends, channels or groups, so the challenge controller and the
        /// friends list can be built on it.
        /// </summary>
        public ISession Session { get; private set; } = new NullChatSession();
        public IPromise<Nothing> SendPredefinedMessage(int index, IChatChannelViewModel chatChannelViewModel)
        {
            return new Promise<Nothing>().Set(new Nothing());
        }

        public IPromise<IChatChannelViewModel> JoinChannel(string channelName)
        {
            return new Promise<IChatChannelViewModel>().Set(new NullChatChannelViewModel());
        }

        public string LookupTexturePathForPredefinedMessage(int index)
        {
            // Returns an empty path for any index.
            return "";
        }

        public event Action<string> ChannelLeft
        {
            add { mChannelLeftDelegate += value; }
            remove { mChannelLeftDelegate -= value; }
        }
    }
}
