/*
 * Holds the account's delayed metadata rewards behind the repository interface, starting each
 * instance with a newly constructed rewards object that callers may replace.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class DelayedRewardRepository : IDelayedRewardRepository
    {
        public IDelayedAccountMetaDataRewards DelayedRewards { get; set; }

        public DelayedRewardRepository()
        {
            DelayedRewards = new Gameworld.MissionEnd.DelayedAccountMetaDataRewards();
        }
    }
}
