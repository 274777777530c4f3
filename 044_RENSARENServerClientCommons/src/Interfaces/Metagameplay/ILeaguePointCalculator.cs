/*
 * Declares a league point calculation from both sides' league points and the match score.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface ILeaguePointCalculator
    {
        double CalculateLeaguePoints(int leaguePoints, int opponentLeaguePoints, int matchScore);
    }
}
