/*
 * Base class for turn events. The constructor records the group and takes a snapshot, from the
 * group sequence, of which members can be activated. Later changes to the sequence therefore do
 * not alter an event that already exists. Non-activatable members are worked out on each call from
 * the group's current members.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public abstract class ATurnEvent {
        public IEntityGroup Group { get; }
        public Entity[] ActivatableTeamMembers { get; }
        public IEnumerable<Entity> GetNonactivatableTeamMembers() {
            return
                Group.Members.Where(entity => !entity.IsAgentDespawned())
                    .Except(ActivatableTeamMembers, new AotCompatibleComparer<Entity>());
        }

        protected ATurnEvent(IGroupSequence sequence, IEntityGroup group) {
            Group = group;
            ActivatableTeamMembers = sequence.GetActiviatableMembers(group).ToArray();
        }

        /// <summary>
        /// Defaults to PerceptionResult.Empty rather than null.
        /// </summary>
        public PerceptionResult PerceptionUpdates { get; set; } = PerceptionResult.Empty;

        public override string ToString() {
            return string.Format("{0} Group[{1}] Activatable[{2}] AI[{3}]", GetType().Name, Group, ActivatableTeamMembers.Length, Group.IsAIControlled);
        }
    }
}
