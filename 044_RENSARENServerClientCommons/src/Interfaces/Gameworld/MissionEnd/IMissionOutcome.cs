/*
 * Result of a mission: the winning and losing core agents, completion and skip flags, and
 * per-player win and outcome-type queries.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IMissionOutcome
	{
		Agent WinningCoreEntity { get; }
		Agent LosingCoreEntity { get; }

		bool WasMatchCompleted { get; }
		bool WasMatchSkipped { get; }
		bool IsWinning(ulong playerID);
		MatchOutcomeType GetMatchOutcomeType(ulong playerId);
	}
}
