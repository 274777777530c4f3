using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Rewards
{
    /// <summary>
    /// Reward adapter for Mission MissionBonus points.
    /// </summary>
    ///<seealso cref="RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.IAccountMetaDataReward"/>
    public interface IMissionBonusPointsReward : IAccountMetaDataReward
    {
        /// <summary>
        /// informs about the amount of MissionBonusPoints the player achieved.
        /// can be negative.
        /// </summary>
        int MissionBonusPoints { set; get; }
    }
}
