/*
 * Answers team membership questions from the match configuration passed to its constructor; the
 * parameterless constructor leaves no configuration to query. GetTeamsForPlayer maps a player id
 * to every team that contains it, and GetPlayersForTeam lists a team's player ids. Both throw
 * ArgumentException when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Matchmaking;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class PlayerInfoComponent : IComponent
    {
        [IgnoreInSavegame] private readonly MatchConfiguration mMatchConfiguration;

        [UsedImplicitly]
        public PlayerInfoComponent()
        {
        }

        public PlayerInfoComponent(MatchConfiguration matchConfiguration)
        {
            mMatchConfiguration = matchConfiguration;
        }

        public IEnumerable<int> GetTeamsForPlayer(int clientPlayerId)
        {
            var teamIds = new HashSet<int>();
            Logger.Default.Info($"client id: {clientPlayerId}");
            // Logs every player id of every team, one line each, before the lookup.
            foreach (var playerId in mMatchConfiguration.Teams.SelectMany(p => p.Players))
            {
                Logger.Default.Info($"playerId in team: {playerId.ID}");
            }

            // A player may belong to several teams, and the set removes repeats; e.g. teams 1
            // {5,6} and 2 {6,7} give {1,2} for player 6.
            foreach (var team in mMatchConfiguration.Teams.Where(team => team.Players.Any(p => p.ID == clientPlayerId)))
                teamIds.Add(team.ID);
            if (!teamIds.Any())
                throw new ArgumentException($"There is no Team for Player Id '{clientPlayerId}'!");
            return teamIds;
        }

        public int[] GetPlayersForTeam(int teamId)
        {
            var team = mMatchConfiguration.Teams.FirstOrDefaultAotCompatible(t => t.ID == teamId);

            // An unknown team id ends here instead of returning an empty array.
            if (team == null) throw new ArgumentException($"Unable to retrieve players for team '{teamId}'");
            return team.Players.Select(t => t.ID).ToArray();
        }
    }
}
