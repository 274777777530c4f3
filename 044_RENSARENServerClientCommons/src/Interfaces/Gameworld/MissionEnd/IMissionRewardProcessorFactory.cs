/*
 * Produces a reward processor for a given combination of match type and match outcome type.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IMissionRewardProcessorFactory
	{
		IMissionRewardProcessor CreateMissionRewardDistributor(MatchType matchType, MatchOutcomeType matchOutcomeType);
	}
}
