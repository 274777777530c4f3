/*
 * Declares the expected score of a player given their own and the opponent's Elo.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface IWinProbabilityCalculator
    {
        double CalculateExpectedScore(int elo, int opponentElo);
    }
}
