/*
 * A fluent builder that sets up one Team through chained calls. Every setter changes the same team
 * object and returns the builder. Build returns that same instance rather than a copy, so calls
 * made after Build still change the team that was already returned.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class TeamBuilder
    {
        private readonly Team mTeam;

        public TeamBuilder()
        {
            // The team exists from construction on, so Build works even when no setter was called.
            mTeam = new Team();
        }

        public Team Build()
        {
            return mTeam;
        }

        public TeamBuilder WithMembers(params Entity[] entities)
        {
            // Each entity is added in array order; calling this with no arguments adds nothing.
            entities.Apply(mTeam.Add);
            return this;
        }

        public TeamBuilder SetTeamId(int teamId)
        {
            mTeam.ID = teamId;
            return this;
        }

        public TeamBuilder SetAIControlled(bool isAiControlled)
        {
            mTeam.IsAIControlled = isAiControlled;
            return this;
        }

        public TeamBuilder AddHumanPlayer(int playerId)
        {
            mTeam.AddHumanPlayer(playerId);
            return this;
        }

        public TeamBuilder SetDefaultNullCommander(string defaultNullCommanderName)
        {
            mTeam.DefaultNullCommanderName = defaultNullCommanderName;
            return this;
        }

        public TeamBuilder SetIsMapAuthority(bool isAuthority)
        {
            mTeam.IsMapAuthority = isAuthority;
            return this;
        }
    }
}
