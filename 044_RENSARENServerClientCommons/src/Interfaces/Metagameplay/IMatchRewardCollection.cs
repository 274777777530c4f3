/*
 * Declares lookup of match reward data by match type and outcome type.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface IMatchRewardCollection
    {
        MatchRewardData GetRewardData(MatchType matchType, MatchOutcomeType outcomeType);
    }
}
