using System;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    /// <summary>
    /// Implementation of standard Elo rating system
    /// https://en.wikipedia.org/wiki/Elo_rating_system#Mathematical_details
    /// </summary>
    public class EloScoreCalculator : IEloScoreCalculator
    {
        private readonly int mK;
        private readonly IWinProbabilityCalculator mWinProbabilityCalculator;

        public EloScoreCalculator(EloPointRewardData eloPointRewardData, IWinProbabilityCalculator winProbabilityCalculator)
        {
            mK = eloPointRewardData.EloPointModifier;
            mWinProbabilityCalculator = winProbabilityCalculator;
        }        

        /// <summary>
        /// Calculates current elo of the player based on players and opponents current elo
        /// </summary>
        /// <param name="elo">your elo</param>
        /// <param name="opponentElo">your opponent's elo</param>
        /// <param name="scoreValue">your score, valid score values are 1 (victory) or 0 (defeat)</param>
        /// <returns>Your elo after one meta mission</returns>
        public double CalculateElo(int elo, int opponentElo, int scoreValue)         
        {
            if(elo < 0 || opponentElo < 0)
                throw new ArgumentException("Elo value cannot be smaller than 0");

            if(scoreValue != 1 && scoreValue != 0)
                throw new ArgumentException("Score value must be either 1 (win) or 0 (lose)");

            // A zero modifier means ratings never move, so the expected-score calculator is not
            // called at all.
            if(mK == 0)
                return elo;

            double expectedScore = mWinProbabilityCalculator.CalculateExpectedScore(elo, opponentElo);

            // Rounds to the nearest whole point, e.g. K=32 and expected 0.75: a win gives
            // round(32*0.25)=8, a loss round(-24)=-24.
            int pointsDelta = (int)Math.Round(mK*(scoreValue - expectedScore));

            // Forces a change of at least one point, +1 on a win and -1 on a loss, so a heavily
            // favoured winner still gains something.
            if(Math.Abs(pointsDelta) < 1)
                pointsDelta = Math.Sign(scoreValue-0.5);

            // Ratings are clamped at zero, so a loss at 0 stays 0; the result is whole-numbered
            // despite the double return type.
            return Math.Max(elo + pointsDelta, 0);
        }

    }
}
