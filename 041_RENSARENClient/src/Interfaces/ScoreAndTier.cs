/*
 * Sealed pair of a score and a league tier, both freely settable without validation.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using Dalvevio.DataMining.Interfaces.Scores;

namespace RENSAREN.Client.Interfaces {
  public sealed class ScoreAndTier {
    public Score Score { get; set; }

    public LeagueTier Tier { get; set; }
  }
}
