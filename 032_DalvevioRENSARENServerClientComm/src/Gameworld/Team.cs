/*
 * A team made up of entity members, together with the set of human player ids that control it. It
 * decides which members can still be activated and whether an entity belongs to it. The
 * constructor is internal; in the code shown, teams are created through TeamBuilder.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class Team : AEntityGroup
    {
        /// <summary>
        /// A set, so adding the same player id twice keeps just one entry.
        /// </summary>
        private readonly HashSet<int> mPlayers = new HashSet<int>();

        public string DefaultNullCommanderName { get; set; }

        public bool IsMapAuthority { get; internal set; }

        public override IEnumerable<int> HumanPlayers
        {
            get { return mPlayers; }
        }

        internal Team()
        {
        }

        public override string ToString()
        {
            return "Team [" + ID + "]";
        }

        public void AddHumanPlayer(int playerId)
        {
            mPlayers.Add(playerId);
        }

        public void RemoveHumanPlayer(int playerId)
        {
            mPlayers.Remove(playerId);
        }

        /// <summary>
        /// A member is activatable only when it is neither dead nor despawned, is conscious, and
        /// still has standard actions left.
        /// </summary>
        public override IEnumerable<Entity> GetActiviatableMembers()
        {
            return Members.Where(
                                teamMember =>
                                 !(teamMember.IsAgentDeadOrDespawned() || teamMember.IsAgentUnconscious() ||
                                   !teamMember.HasRemainingStandardActions()));
        }


        /// <summary>
        /// Membership is checked against the Members collection, not against any id on the entity.
        /// </summary>
        public override bool EntityBelongsToGroup(Entity entity)
        {
            return Members.Contains(entity);
        }
    }
}
