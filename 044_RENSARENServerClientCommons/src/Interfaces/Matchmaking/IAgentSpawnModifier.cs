/*
 * Applies its changes to the given entity system to game logic bridge component.
 */
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;

namespace RENSAREN.ServerClientCommons.Interfaces.Matchmaking
{
    public interface IAgentSpawnModifier
    {
        void ApplyTo(IEntitySystemToGamelogicBridgeComponent bridge);
    }
}
