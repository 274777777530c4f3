/*
 * Creates an Agent for a player from spawn info, spawn modifiers and the gameworld instance.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public interface IAgentFactory
    {
        Agent CreateAgent(Players.IPlayer player, SpawnInfo spawnInfo, IEnumerable<IAgentSpawnModifier> spawnModifiers, IGameworldInstance gameworld);
    }
}
