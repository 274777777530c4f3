/*
 * Exposes a chat channel and an event raised with a player's Guid when they leave it. Event
 * handlers are kept in a private delegate field through explicit add and remove accessors.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class ChallengableViewModel : IChallengableViewModel
    {
        #region IChallengableViewModel Members

        private Action<Guid> mOnPlayerLeftChannelDelegate;
        private IChatChannelViewModel channel;

        /// <summary>
        /// Gets the channel.
        /// </summary>
        public IChatChannelViewModel Channel
        {
            get { return channel; }
            private set { channel = value; }
        }

        public IEnumerable<Guid> GetRandomSelection() { throw new NotSupportedException(); }

        /// <summary>
        /// Handlers are combined into mOnPlayerLeftChannelDelegate, and removing one that was never
        /// added leaves the field unchanged.
        /// </summary>
        public event Action<Guid> OnPlayerLeftChannel
        {
            add { mOnPlayerLeftChannelDelegate += value; }
            remove { mOnPlayerLeftChannelDelegate -= value; }
        }

        #endregion
    }
}
