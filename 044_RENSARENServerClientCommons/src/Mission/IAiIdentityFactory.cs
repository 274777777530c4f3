/*
 * Gives an AI opponent's name and avatar, each chosen from the match type, challenge id and AI
 * rank.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Mission {
    public interface IAiIdentityFactory {
        string GetAiName(MatchType matchType, ulong challengeId, int aiRank);
        string GetAiAvatar(MatchType matchType, ulong challengeId, int aiRank);
    }
}
