/*
 * Creates character agents, whose ids count up from 0. Each is registered in the entity system
 * with faction, team, initiative, character and core-helper components before its game-logic state
 * is added. That state is a deep copy of the character template's composite, wrapped as an
 * IdentifiableComposite keyed by the agent id and bridged to the entity system. A live-state
 * component is seeded from the bridge's health, and finally every spawn modifier acts on the
 * bridge.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Gameworld.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class CharacterAgentFactory : AnAgentFactory
	{
        public CharacterAgentFactory(IAgentData agentData) : base(agentData, 0) { }

        protected override void RegisterAgentWithEntitySystem(Agent newAgent, IGameworldInstance gameworld, IntVector2D position2D, IntVector2D viewDirection, IPlayerInfo playerInfo, IEnumerable<IAgentSpawnModifier> spawnModifiers)
        {
            gameworld.EntitySystem.Register(newAgent);
            // The faction is read from the template held by AgentData, not from the copy made
            // later.
            gameworld.EntitySystem.AddComponent(newAgent, new FactionComponent(AgentData.GetCharacterAgentTemplate(newAgent.AgentTemplateId).FactionId));
            gameworld.EntitySystem.AddComponent(newAgent, new TeamComponent(playerInfo.TeamID));
            gameworld.EntitySystem.AddComponent(newAgent, new InitiativeComponent());
            gameworld.EntitySystem.AddComponent(newAgent, new CharacterAgentComponent());
            gameworld.EntitySystem.AddComponent(newAgent, new CoreHelperComponent(gameworld.EntitySystem));
            AddGameLogicComponents(gameworld, newAgent, spawnModifiers);
        }

        private void AddGameLogicComponents(IGameworldInstance gameworld, Agent newAgent, IEnumerable<IAgentSpawnModifier> spawnModifiers)
        {
            // The deep copy means gameplay changes to this agent's composite do not alter the
            // template in AgentData or other agents spawned from it.
            AgentTemplate agentTemplate = DeepCopyJsonSerializableObject(AgentData.GetCharacterAgentTemplate(newAgent.AgentTemplateId));

            // The agent id as a ulong becomes the composite's Id, which ActivitySystem casts back
            // to int.
            IdentifiableComposite gamelogicAgent = new IdentifiableComposite((ulong)newAgent.Id, (Dalvevio.Core.Compatibility.Composite)agentTemplate.Composite);
            gameworld.EntitySystem.AddComponent(newAgent, gamelogicAgent);

            EntitySystemToGamelogicBridgeComponent entitySystemToGamelogicBridgeComponent = new EntitySystemToGamelogicBridgeComponent(gamelogicAgent);
            gameworld.EntitySystem.AddComponent(newAgent, entitySystemToGamelogicBridgeComponent);
            // The live state is constructed from CurrentHealth as read before the spawn modifiers
            // below run.
            gameworld.EntitySystem.AddComponent(newAgent, new LiveStateComponent(entitySystemToGamelogicBridgeComponent.CurrentHealth));

            spawnModifiers.Apply(m => m.ApplyTo(entitySystemToGamelogicBridgeComponent));
        }

	}
}
