/*
 * Builds the visual side of spawned entities from server spawn events. A core comes from a core
 * spawn event, and a character agent comes from a character spawn event plus a triggerable
 * element. DisableAgent addresses an agent by player id and agent id.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.Core.Compability.Interfaces.Trigger;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    public interface IVisualEntityFactory : IDisposable
    {
        IVisualCore CreateCoreAgent(CoreSpawnVisualizationEvent spawnEvent);
        IVisualAgent CreateCharacterAgent(CharacterSpawnVisualizationEvent spawnEvent, ITriggerableElement triggerable);
        void DisableAgent(ulong playerID, int agentID);
    }
}
