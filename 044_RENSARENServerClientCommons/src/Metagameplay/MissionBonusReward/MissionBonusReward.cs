/*
 * Plain data holder pairing a points threshold with a soft-currency reward; it carries no logic.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MissionBonusReward;

namespace RENSAREN.ServerClientCommons.Metagameplay.MissionBonusReward
{
    public class MissionBonusReward : IMissionBonusReward {
        public int AmountOfPointsNeeded { get; set; }
        public Interfaces.Gameworld.MissionEnd.ISoftCurrencyReward SoftCurrencyReward { get; set; }
    }
}
