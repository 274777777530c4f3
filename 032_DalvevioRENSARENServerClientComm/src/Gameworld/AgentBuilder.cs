/*
 * Attaches components to one entity through a fluent builder. Each Add method creates a component,
 * registers it with the entity system for the stored entity and returns the same builder, so calls
 * can be chained. The team variant also adds the entity to the team itself.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class AgentBuilder : IAgentBuilder
    {
        private readonly Entity mEntity;
        private readonly EntitySystem mEntitySystem;

        public AgentBuilder(Entity entity, EntitySystem entitySystem)
        {
            mEntity = entity;
            mEntitySystem = entitySystem;
        }

        #region Implementation of IAgentBuilder
        public IAgentBuilder AddTeamComponent(Team team)
        {
            // The entity joins the team before the component is attached, so the team already
            // holds it if attaching throws.
            team.Add(mEntity);
            return AddComponent(new TeamComponent(team));
        }

        public IAgentBuilder AddCharacterSpawnInfoComponent(SpawnGroupId spawngroupId, CharacterSpawnInfo spawnInfo, string spawnManagerTag)
        { 
            return AddComponent(new CharacterSpawnInfoComponent(spawngroupId, spawnInfo, spawnManagerTag));
        }
        
        public Entity Entity
        {
            get { return mEntity; }
        }

        #endregion

        private IAgentBuilder AddComponent<T>(T component) where T : IComponent
        {
            mEntitySystem.AddComponent(mEntity, component);
            return this;
        }
    }
}
