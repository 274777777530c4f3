/*
 * Declares an Elo calculation from own Elo, opponent Elo and a score value.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface IEloScoreCalculator
    {
        double CalculateElo(int elo, int opponentElo, int scoreValue);
    }
}
