/*
 * Creates core agents, whose ids count up from 1000, while character ids count from 0. Each core
 * is registered with faction, team and core components. It then gets a deep copy of its core
 * template's composite, wrapped as an IdentifiableComposite keyed by the agent id, plus a bridge
 * to the entity system and a live-state component. A template-position component is built from the
 * spawn point, view direction and the template's relative positions, and spawn modifiers are
 * applied to the bridge last.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;

namespace RENSAREN.ServerClientCommons.Gameworld
{
	public class CoreAgentFactory : AnAgentFactory
	{
		public CoreAgentFactory(IAgentData agentData) : base(agentData, 1000) { }

        protected override void RegisterAgentWithEntitySystem(Agent newAgent, IGameworldInstance gameworld, IntVector2D position2D, IntVector2D viewDirection, IPlayerInfo playerInfo, IEnumerable<IAgentSpawnModifier> spawnModifiers)
        {
            gameworld.EntitySystem.Register(newAgent);
            gameworld.EntitySystem.AddComponent(newAgent, new FactionComponent(AgentData.GetCoreAgentTemplate(newAgent.AgentTemplateId).FactionId));
            gameworld.EntitySystem.AddComponent(newAgent, new TeamComponent(playerInfo.TeamID));
            gameworld.EntitySystem.AddComponent(newAgent, new CoreComponent());
            AddCoreAgentGameLogicComponents(gameworld, newAgent, playerInfo, spawnModifiers, position2D, viewDirection);
        }

        private void AddCoreAgentGameLogicComponents(IGameworldInstance gameworld, Agent newAgent, IPlayerInfo playerInfo, IEnumerable<IAgentSpawnModifier> spawnModifiers, IntVector2D position2D, IntVector2D viewDirection)
        {
            // Copying the template keeps this core's composite independent of the template data in
            // AgentData. The faction above is read from the uncopied template.
            AgentTemplate agentTemplate = DeepCopyJsonSerializableObject(AgentData.GetCoreAgentTemplate(newAgent.AgentTemplateId));
            IdentifiableComposite coreAgent = new IdentifiableComposite((ulong)newAgent.Id, (Dalvevio.Core.Compatibility.Composite)agentTemplate.Composite);
            gameworld.EntitySystem.AddComponent(newAgent, coreAgent);

            EntitySystemToGamelogicBridgeComponent entitySystemToGamelogicBridgeComponent = new EntitySystemToGamelogicBridgeComponent(coreAgent);
            gameworld.EntitySystem.AddComponent(newAgent, entitySystemToGamelogicBridgeComponent);
            gameworld.EntitySystem.AddComponent(newAgent, new LiveStateComponent(entitySystemToGamelogicBridgeComponent.CurrentHealth));
            // Unlike character agents, cores store their spawn position and view direction
            // together with the template's relative positions, converted by ToStruct.
            gameworld.EntitySystem.AddComponent(newAgent, new TemplatePositionComponent(position2D, viewDirection, agentTemplate.RelativePositions.ToStruct()));

            // Modifiers run after the live state has been constructed from CurrentHealth.
            spawnModifiers.Apply(m => m.ApplyTo(entitySystemToGamelogicBridgeComponent));
        }

	}
}
