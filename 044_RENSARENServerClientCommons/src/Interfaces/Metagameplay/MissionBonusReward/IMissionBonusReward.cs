using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MissionBonusReward
{
    /// <summary>
    /// Represents a mission bonus reward
    /// </summary>
    public interface IMissionBonusReward
    {
        /// <summary>
        /// Gets the amount of points that a player needs in order to claim this reward
        /// </summary>
        /// <value>
        /// The amount of points.
        /// </value>
        int AmountOfPointsNeeded { get; }

        /// <summary>
        /// Gets the rewards that comes along
        /// </summary>
        /// <value>
        /// The rewards.
        /// </value>
        ISoftCurrencyReward SoftCurrencyReward { get; }
    }
}
