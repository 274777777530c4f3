/*
 * Lists match kinds numbered 0 to 4, with Invalid as -1.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public enum MatchType
    {
        Invalid = -1,
        Ranked = 0,
        Unranked = 1,
        FriendlyChallenge = 2,
        VsArtificialIntelligence = 3,
        Scripted = 4
    }
}
