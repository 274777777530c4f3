/*
 * Carries, for event handlers, the user who added the current account as a friend; the user is set
 * once in the constructor.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations {
    [DataOnlyObjectAttribute]
    public sealed class SomeoneAddedYouAsFriendEventArgs : EventArgs {
        public IUser User { get; private set; }

        public SomeoneAddedYouAsFriendEventArgs(IUser user) {
            User = user;
        }
    }
}
