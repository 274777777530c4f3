using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// Holds rewards whose application has been delayed.
    /// </summary>
    public interface IDelayedRewardRepository
    {
        /// <summary>
        /// Rewards held back are gathered here and applied later, so level up checks must take them
        /// into account.
        /// </summary>
        IDelayedAccountMetaDataRewards DelayedRewards { get; set; }
    }
}
