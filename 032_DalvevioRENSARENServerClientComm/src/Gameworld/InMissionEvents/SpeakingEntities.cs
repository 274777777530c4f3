/*
 * Keeps one team entity and one active entity per team id, in two separate maps. Setting a team's
 * entity replaces any earlier one. Getting the entity of a team that was never set returns null
 * rather than throwing, so callers must check for null.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.InMissionEvents
{
    public class SpeakingEntities
    {
        /// <summary>
        /// Dictionary is used instead of an array as a teamId greater than 1 might be also possible.
        /// </summary>
        private Dictionary<int, Entity> ActiveEntities { get; set; }
        /// <summary>
        /// Independent of ActiveEntities: a team can have a team entity without an active one, or
        /// the reverse.
        /// </summary>
        private Dictionary<int, Entity> TeamEntities { get; set; }

        public SpeakingEntities()
        {
            ActiveEntities = new Dictionary<int, Entity>(new AotCompatibleComparer<int>());
            TeamEntities = new Dictionary<int, Entity>(new AotCompatibleComparer<int>());
        }

        public void SetTeamEntity(Entity entitiy, int teamId)
        {
            TeamEntities[teamId] = entitiy;
        }

        public void SetActiveEntity(Entity entitiy, int teamId)
        {
            ActiveEntities[teamId] = entitiy;
        }

        public Entity GetTeamEntity(int teamId)
        {
            return TeamEntities.ContainsKey(teamId) ? TeamEntities[teamId] : null;
        }

        public Entity GetActiveEntity(int teamId)
        {
            return ActiveEntities.ContainsKey(teamId) ? ActiveEntities[teamId] : null;
        }
    }
}
