/*
 * Distributes rewards to a player using both sides' meta-gameplay data and a reward visitor. It
 * also exposes the rewards held back for later application.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IMissionRewardProcessor
	{
		void DistributeRewardsForClient(ulong playerId,
		                                IAccountMetagameplayData player,
		                                ulong opponentId,
		                                IAccountMetagameplayData opponent,
		                                IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor);

		IDelayedAccountMetaDataRewards DelayedRewards { get; }
	}
}
