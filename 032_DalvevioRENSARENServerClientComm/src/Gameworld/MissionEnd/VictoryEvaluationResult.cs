/*
 * Outcome of one victory evaluation: whether the mission ended, which teams won, and whether a
 * given player is on a winning team.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public sealed class VictoryEvaluationResult
  {
    public bool MissionEnd { get; internal set; }
    public int[] VictoriousTeams { get; internal set; }
    public bool HasWon { get; internal set; }

    internal VictoryEvaluationResult()
    {
      VictoriousTeams = new int[] { };
    }

    public void UpdateHasWon(int clientPlayerId, PlayerInfoComponent playerInfoComponent)
    {
      // Sets HasWon if any winning team is one of the player's teams; winners {2} with player
      // teams {1, 2} give true.
      HasWon = VictoriousTeams.Any(entry => playerInfoComponent.GetTeamsForPlayer(clientPlayerId).Any(team => team == entry));
    }
  }
}
