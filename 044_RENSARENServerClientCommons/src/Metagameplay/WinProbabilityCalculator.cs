/*
 * Computes a player's Elo expected score against an opponent from their two ratings.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class WinProbabilityCalculator : IWinProbabilityCalculator
    {
        public double CalculateExpectedScore(int elo, int opponentElo)
        {
            // Dividing by 400f avoids integer truncation: 1600 against 1200 gives 1/(1+10^-1),
            // about 0.909, and equal ratings give 0.5.
            return 1.0/(1.0 + Math.Pow(10, (opponentElo - elo)/400f));
        }
    }
}
