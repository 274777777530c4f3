/*
 * Holds all teams of a match and how each team regards every other team, keyed by team ID.
 * SetupTeams, or CreateFrom, fills it from the team definitions, pairing them by position with the
 * match configuration's teams, and records each team's one-sided relationships from its
 * definition. SetRelationship later sets both directions at once, and AddLootTeam adds a team that
 * is neutral to all others. The relationship table and the team list are marked for savegames,
 * while the ID lookup is not.
 */
using Dalvevio.Core.Compatibility.AoT;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Matchmaking;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using FullSerializer;

using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [fsIgnoreIEnumberable]
    [SavegameRuntimeAddedComponent]
    public class TeamInfoComponent : IEnumerable<Team>, IInstantiableComponent
    {
        private const int LOOTTEAM_ID = -1;

        /// <summary>
        /// Throws KeyNotFoundException for an ID never added, unlike GetRelationship, which logs
        /// and falls back.
        /// </summary>
        [fsIgnore]
        public Team this[int id]
        {
            get { return mTeamLookup[id]; }
        }

        /// <summary>
        /// Outer key is the team and inner key the other team. Each entry says how the outer team
        /// regards the inner one, and the two directions are stored separately.
        /// </summary>
        [IncludeInSavegame]
        private readonly Dictionary<int, Dictionary<int, Relationship>> mFriendFoeRelations = new Dictionary<int, Dictionary<int, Relationship>>(new AotCompatibleComparer<int>());

        [IgnoreInSavegame]
        private readonly Dictionary<int, Team> mTeamLookup = new Dictionary<int, Team>(new AotCompatibleComparer<int>());

        [IncludeInSavegame]
        private readonly List<Team> mTeams = new List<Team>();

        [UsedImplicitly]
        public TeamInfoComponent()
        {
        }

        public IEnumerator<Team> GetEnumerator()
        {
            return mTeams.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A duplicate ID throws ArgumentException from the lookup. An existing relationship table
        /// for the ID is kept, so relationships already present are not cleared.
        /// </summary>
        public void Add(Team team)
        {
            mTeams.Add(team);
            mTeamLookup.Add(team.ID, team);
            if (!mFriendFoeRelations.ContainsKey(team.ID))
            {
                mFriendFoeRelations.Add(team.ID, new Dictionary<int, Relationship>(new AotCompatibleComparer<int>()));
            }
        }

        /// <summary>
        /// Relationships set here go only from this team to the others; the other team's view comes
        /// from its own definition. The lists are applied as allies, enemies, ignored, neutral, so
        /// an ID in more than one list keeps the last: one in both Enemies and Neutral is stored as
        /// neutral.
        /// </summary>
        private void Add(Team team, ITeamDefinition teamDefinition)
        {
            Add(team);
            foreach (int allyTeam in teamDefinition.Allies)
            {
                mFriendFoeRelations[team.ID][allyTeam] = Relationship.AllyRelationship;
            }

            foreach (int enemyTeam in teamDefinition.Enemies)
            {
                mFriendFoeRelations[team.ID][enemyTeam] = Relationship.EnemyRelationship;
            }

            foreach (int ignored in teamDefinition.Ignored)
            {
                mFriendFoeRelations[team.ID][ignored] = Relationship.IgnoreRelationship;
            }

            foreach (int neutralTeam in teamDefinition.Neutral)
            {
                mFriendFoeRelations[team.ID][neutralTeam] = Relationship.NeutralRelationship;
            }
        }

        /// <summary>
        /// A team is always its own ally. A missing table or entry is logged as an error and
        /// treated as ignored instead of throwing.
        /// </summary>
        public Relationship GetRelationship(int team, int otherTeam)
        {
            if (team == otherTeam)
            {
                return Relationship.AllyRelationship;
            }
            Dictionary<int, Relationship> teamRelationships;
            if (!mFriendFoeRelations.TryGetValue(team, out teamRelationships))
            {
                Logger.Default.Error($"{nameof(TeamInfoComponent)}.{nameof(GetRelationship)}(team: {team}, otherTeam: {otherTeam}): missing relationships for {team}");
                return Relationship.IgnoreRelationship;
            }
            Relationship relationship;
            if (!teamRelationships.TryGetValue(otherTeam, out relationship))
            {
                Logger.Default.Error($"{nameof(TeamInfoComponent)}.{nameof(GetRelationship)}(team: {team}, otherTeam: {otherTeam}): missing relationship for {otherTeam}");
                return Relationship.IgnoreRelationship;
            }
            return relationship;
        }

        /// <summary>
        /// The team itself is added; because the result is a set, it appears once even if its table
        /// lists itself.
        /// </summary>
        public IEnumerable<int> GetAllFriendlyTeamsFor(int team)
        {
            var result = GetAllTeamSatisfyingRelation(team, relationship => relationship.Friendly);
            result.Add(team);
            return result;
        }

        public IEnumerable<int> GetAllHostileTeamsFor(int team)
        {
            return GetAllTeamSatisfyingRelation(team, relationship => relationship.Hostile);
        }

        public IEnumerable<int> GetAllNeutralTeamsFor(int team)
        {
            return GetAllTeamSatisfyingRelation(team, relationship => relationship.Neutral);
        }

        public IEnumerable<int> GetAllIgnoredTeamsFor(int team)
        {
            return GetAllTeamSatisfyingRelation(team, relationship => relationship.Ignored);
        }

        /// <summary>
        /// Filters mTeams, so teams come back in the order they were added.
        /// </summary>
        public IEnumerable<Team> GetAllHostileTeamsForTeam(Team team)
        {
            IEnumerable<int> ids = GetAllHostileTeamsFor(team.ID);
            return mTeams.Where(t => ids.Contains(t.ID));
        }

        /// <summary>
        /// Throws KeyNotFoundException when the team has no relationship table. Only teams with an
        /// explicit entry can match; any other team is absent from the result, whatever the
        /// predicate.
        /// </summary>
        public ICollection<int> GetAllTeamSatisfyingRelation(int team, System.Func<Relationship, bool> relation)
        {
            var matchingTeams = new HashSet<int>(new AotCompatibleComparer<int>());
            foreach (var relationship in mFriendFoeRelations[team].Where(relationship => relation(relationship.Value)))
            {
                matchingTeams.Add(relationship.Key);
            }
            return matchingTeams;
        }

        public List<Team> GetAllAuthorityTeams()
        {
            return mTeams.Where(t => t.IsMapAuthority).ToList();
        }

        /// <summary>
        /// Writes both directions, so both IDs need a relationship table or the indexer throws
        /// KeyNotFoundException. Same-team calls do nothing, keeping the self-ally rule of
        /// GetRelationship.
        /// </summary>
        public void SetRelationship(int team, int otherTeam, Relationship value)
        {
            if (team == otherTeam)
            {
                return;
            }

            mFriendFoeRelations[team][otherTeam] = value;
            mFriendFoeRelations[otherTeam][team] = value;
        }

        public IEnumerable<Team> GetAllPlayerControllerTeams()
        {
            return mTeams.Where(t => !t.IsAIControlled);
        }

        public static TeamInfoComponent CreateFrom(MatchConfiguration matchConfiguration, IEnumerable<TeamDefinition> teamDefinitions)
        {
            var teamInfoComponent = new TeamInfoComponent();
            TeamInfoComponent.SetupTeams(teamInfoComponent, matchConfiguration, teamDefinitions);
            return teamInfoComponent;
        }

        /// <summary>
        /// The nth definition uses matchConfiguration.Teams[n], so the configuration needs at least
        /// as many teams as there are definitions. A team already in the lookup is updated in place
        /// without reapplying its definition's relationships. A team is AI-controlled if any player
        /// object is an AIControlledPlayer, and only the other players are added as human players.
        /// </summary>
        public static void SetupTeams(TeamInfoComponent teamInfoComponent, MatchConfiguration matchConfiguration, IEnumerable<TeamDefinition> teamDefinitions)
        {
            int index = 0;
            foreach (var teamDefinition in teamDefinitions)
            {
                MatchConfigurationTeam matchTeam = matchConfiguration.Teams[index];

                Team team;
                if (!teamInfoComponent.mTeamLookup.TryGetValue(teamDefinition.ID, out team))
                {
                    team = new Team
                    {
                        ID = teamDefinition.ID
                    };
                    teamInfoComponent.Add(team, teamDefinition);
                }
                team.ID = teamDefinition.ID;
                team.DefaultNullCommanderName = teamDefinition.DefaultNullCommanderName;
                team.IsAIControlled = matchTeam.PlayerObjects.Any(p => p is AIControlledPlayer);
                team.IsMapAuthority = teamDefinition.IsMapAuthority;

                foreach (var matchPlayer in matchTeam.Players)
                {
                    if (matchPlayer is AIControlledPlayer)
                    {
                        continue;
                    }
                    team.AddHumanPlayer(matchPlayer.ID);
                }

                index++;
            }
        }

        /// <summary>
        /// Reuses an existing loot team if there is one, then makes it neutral to every team in
        /// both directions.
        /// </summary>
        public void AddLootTeam()
        {
            Team team;
            if (!mTeamLookup.TryGetValue(LOOTTEAM_ID, out team))
            {
                team = new TeamBuilder().SetTeamId(LOOTTEAM_ID).Build();
                Add(team);
            }

            team.IsAIControlled = true;

            SetRelationshipToLootTeam();
        }

        private void SetRelationshipToLootTeam()
        {
            // mTeams includes the loot team itself, and SetRelationship skips that pair.
            foreach (Team team in mTeams)
            {
                SetRelationship(LOOTTEAM_ID, team.ID, Relationship.NeutralRelationship);
            }
        }

        /// <summary>
        /// The new instance starts with no teams or relationships.
        /// </summary>
        public object Instantiate()
        {
            return new TeamInfoComponent();
        }
    }
}
