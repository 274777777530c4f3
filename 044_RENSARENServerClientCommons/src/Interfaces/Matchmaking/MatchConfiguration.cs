/*
 * Describes a match as a map name, an optional scripted mission id and a list of teams, each
 * holding one player. Callers usually build it with the default factory, fill human slots one by
 * one with SetHumanPlayer, and then read the human accounts back. The team list order doubles as
 * team ID order, so code that adds or reorders teams must keep the IDs matching their positions.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Matchmaking
{
    ///<summary>
    /// Contains the informations needed to start a game.
    /// It contains the mapname, and the teams with their players.
    ///</summary>
    public class MatchConfiguration
    {
        public int ScriptedMissionId
        {
            get;
            set;
        }
        
        public string Mapname
        {
            get;
            set;
        }

        ///<summary>
        /// List of Teams.
        /// The order of the list corresponds to the team IDs.
        /// So Teams[0] is of TeamID 0, Teams[1] of TeamID 1.
        ///</summary>
        public List<Team> Teams
        {
            get;
            set;
        }

        public MatchConfiguration()
        {
            Teams = new List<Team>();
        }

        /// <summary>
        /// Gives each player its own team, humans first and then AI, with IDs counting up from
        /// zero. For example, (2, 1) yields teams 0 and 1 with human players and team 2 with an AI
        /// player. Zero for both counts gives an empty team list.
        /// </summary>
        public static MatchConfiguration CreateEnyDefaultMatchConfiguration(int humanPlayers, int aiPlayers)
        {
            var matchConfiguration = new MatchConfiguration();

            int teamId = 0;
            for (int i = 0; i < humanPlayers; ++i)
                matchConfiguration.Teams.Add(new Team(new HumanPlayer()) { ID = teamId++ });

            for (int i = 0; i < aiPlayers; ++i)
                matchConfiguration.Teams.Add(new Team(new AIControlledPlayer()) { ID = teamId++ });

            return matchConfiguration;
        }

        public void SetHumanPlayer(string account, string avatarName, MatchType matchType)
        {
            // Fills slots in list order and picks the first player whose AccountHash is null or
            // empty. Repeated calls therefore fill team 0, then team 1, and so on.
            var player = Teams.Select(t => t.Player).Cast<HumanPlayer>().FirstOrDefaultAotCompatible(p => string.IsNullOrEmpty(p.AccountHash));
            if (player == null)
                throw new InvalidOperationException("Unable to set human player, no free slots left!");

            player.AccountHash = account;
            player.AvatarIcon = avatarName;
            // Only the first free slot is changed; the other players keep their values.
            player.MatchType = matchType;
        }

        public void SetScriptedPlayerProperties()
        {
            var players = Teams.Select(a => a.Player);
            // Marks every team's player as Scripted, both human and AI, and overwrites any
            // MatchType set earlier by SetHumanPlayer.
            players.Apply(a => a.MatchType = MatchType.Scripted);
        }

        public IEnumerable<string> AllHumanPlayers()
        {
            // Skips AI players. It can return null or empty hashes for human slots that were never
            // filled. ToArray takes a snapshot, so later changes to Teams do not show up in the
            // result.
            return Teams
                .Select(team => team.Player)
                .OfType<HumanPlayer>()
                .Select(asHumanPlayer => asHumanPlayer.AccountHash)
                .ToArray();
        }

        public HumanPlayer FirstHumanPlayer()
        {
            var humanPlayer = Teams
                .Select(team => team.Player)
                .OfType<HumanPlayer>()
                .FirstOrDefaultAotCompatible();

            // Throws instead of returning null, so callers can rely on getting a human player.
            if (humanPlayer == null)
                throw new InvalidOperationException("The MatchConfiguration does not contain a human player.");

            return humanPlayer;
        }
    }
}
