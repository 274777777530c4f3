/*
 * Describes another player as used in the league search lists: account hash, name, master image,
 * level, league tier, friendship and whether a challenge is possible.
 */
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IOtherPlayerViewModel : IDisposable {
        /// <summary>
        /// A Guid identifies the account, unlike the ulong ids used for content.
        /// </summary>
        Guid AccountHash { get; }
        string DisplayName { get; }
        string MasterImage { get; }
        int Level { get; }
        LeagueTier Tier { get; }
        IObservableValue<bool> IsChallengable { get; }
        IFriendshipViewModel Friendship { get; }
    }
}
