/*
 * Base for agent factories. CreateAgent hands out sequential agent ids from a per-factory counter,
 * builds the Agent from the player and spawn info, and leaves entity-system registration to the
 * subclass through RegisterAgentWithEntitySystem. DeepCopyJsonSerializableObject gives subclasses
 * an independent copy of a template by a JSON round trip.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public abstract class AnAgentFactory : IAgentFactory
    {
        protected readonly IAgentData AgentData;
        /// <summary>
        /// Next id to hand out. It starts at the offset passed by the subclass: with 1000 for
        /// cores, the first core gets 1000 and the second 1001.
        /// </summary>
        private int mNextAgentId;

        protected AnAgentFactory(IAgentData agentData, int agentIdOffset)
        {
            AgentData = agentData;
            mNextAgentId = agentIdOffset;
        }

        public Agent CreateAgent(Interfaces.Gameworld.Players.IPlayer player, SpawnInfo spawnInfo, IEnumerable<IAgentSpawnModifier> spawnModifiers, IGameworldInstance gameworld)
        {
            int newAgentId = mNextAgentId;
            mNextAgentId++;

            Agent newAgent = new Agent(newAgentId, player.ID, spawnInfo.TemplateID);
            RegisterAgentWithEntitySystem(newAgent, gameworld, spawnInfo.SpawnPoint, spawnInfo.ViewDirection, player.PlayerInfo, spawnModifiers);
            return newAgent;
        }

        protected abstract void RegisterAgentWithEntitySystem(Agent newAgent, IGameworldInstance gameworld, IntVector2D position2D, IntVector2D viewDirection, IPlayerInfo playerInfo, IEnumerable<IAgentSpawnModifier> spawnModifiers);

        /// <summary>
        /// Serializes the object to JSON and deserializes that text into a new instance, so changes
        /// to the copy leave the source untouched. Reader log lines are collected into
        /// stringBuilder. If either step throws, the InvalidOperationException carries the object's
        /// Id, the original exception and that log.
        /// </summary>
        protected static T DeepCopyJsonSerializableObject<T>(T agentTemplate) where T : class, IJsonSerializableObject, IIdentifiable
        {
            JsonFxSerializer serializer = new JsonFxSerializer(false);
            StringBuilder stringBuilder = new StringBuilder();
            serializer.ReaderSettings.LogAction = s => stringBuilder.AppendLine(s);

            try
            {
                string json = serializer.Serialize(agentTemplate);
                T newAgentTemplate = serializer.Deserialize<T>(json);
                return newAgentTemplate;
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(string.Format("Unable to deep copy JsonSerializableObject with Id: {0} \n {1} \n Log: \n {2}", 
                    agentTemplate.Id,
                    e, 
                    stringBuilder));
            }
        }
    }
}
