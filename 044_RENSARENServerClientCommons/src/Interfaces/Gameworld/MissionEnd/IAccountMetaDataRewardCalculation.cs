/*
 * Calculates one account reward for a player from both the player's and the opponent's
 * meta-gameplay data.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
public interface IAccountMetaDataRewardCalculation
	{
		IAccountMetaDataReward Calculate(ulong playerId, IAccountMetagameplayData accountMetagameplayData, ulong opponentId, IAccountMetagameplayData opponentMetagameplayData);
	}
}
