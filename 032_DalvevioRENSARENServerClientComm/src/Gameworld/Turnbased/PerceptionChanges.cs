/*
 * Describes how one entity's perception changed: which agents newly appear near or far and which
 * disappear. It also answers whether any given entities are involved in that change. The involved
 * set is built lazily on the first query and reused afterwards.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class PerceptionChanges
    {
        /// <summary>
        /// Carried as given; Empty uses -1 along with a null entity and three empty arrays.
        /// </summary>
        public readonly int Index;

        public static readonly PerceptionChanges Empty = new PerceptionChanges(null, new Entity[0], new Entity[0], new Entity[0], -1);

        /// <summary>
        /// Null until ContainsIds first runs; it then holds the near-appearing and disappearing
        /// agents.
        /// </summary>
        private HashSet<Entity> mAllEntities;

        public Entity Entity { get; }

        public IEnumerable<Entity> AppearingAgentsNear { get; }

        public IEnumerable<Entity> AppearingAgentsFar { get; }

        public IEnumerable<Entity> DisappearingAgents { get; }

        public PerceptionChanges(Entity entity, IEnumerable<Entity> appearingAgentsNear, IEnumerable<Entity> appearingAgentsFar, IEnumerable<Entity> disappearingAgents, int index)
        {
            this.Index = index;
            this.Entity = entity;
            this.AppearingAgentsNear = appearingAgentsNear;
            this.AppearingAgentsFar = appearingAgentsFar;
            this.DisappearingAgents = disappearingAgents;
        }

        /// <summary>
        /// Returns true when any given entity appears near or disappears; far-appearing agents do
        /// not count. For example, with near {A}, far {B} and disappearing {C}, ids {B} gives false
        /// and ids {B, C} gives true. The set is filled once, so entries added to the source
        /// sequences afterwards are not seen.
        /// </summary>
        public bool ContainsIds(IEnumerable<Entity> ids)
        {
            if (mAllEntities == null)
            {
                mAllEntities = new HashSet<Entity>();
                mAllEntities.AddMany(AppearingAgentsNear);
                mAllEntities.AddMany(DisappearingAgents);
            }
            return mAllEntities.Overlaps(ids);
        }

        public override string ToString()
        {
            return string.Format("{0}(entity: {1}, appearingNear: {2}, appearingFar: {3}, disappearing: {4})",
                "PerceptionChanges", this.Entity,
                string.Join(", ", AppearingAgentsNear.Select(a => a.ToString()).ToArray()),
                string.Join(", ", AppearingAgentsFar.Select(a => a.ToString()).ToArray()),
                string.Join(", ", DisappearingAgents.Select(a => a.ToString()).ToArray()));
        }
    }
}
