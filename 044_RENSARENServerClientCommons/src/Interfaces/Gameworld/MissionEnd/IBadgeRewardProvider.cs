/*
 * Works out which badge a player receives for a given reward group identifier.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IBadgeRewardProvider
	{
		MatchRewardBadgeData CalculateReceivedBadge(ulong playerId, string groupIdentifier);
	}
}
