/*
 * Spawn modifier that replaces an agent's current aether with StartingAether and keeps its
 * maximum. For example, a current value of 3 with StartingAether 2 becomes 2, unlike the additive
 * variant.
 */
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class AetherSpawnModifier : IAgentSpawnModifier
    {
        public int StartingAether { get; private set; }

        public AetherSpawnModifier(int startingAether)
        {
            StartingAether = startingAether;
        }
        
        public void ApplyTo(IEntitySystemToGamelogicBridgeComponent bridge)
        {
            bridge.CurrentAether = new AetherValue(bridge.CurrentAether.MaxAether, StartingAether);
        }
    }
}
