/*
 * Spawn modifier that adds StartingAether to an agent's current aether and keeps its maximum. For
 * example, a current value of 3 with StartingAether 2 becomes 5.
 */
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class AetherAdditionSpawnModifier : IAgentSpawnModifier
    {
        public int StartingAether { get; private set; }

        public AetherAdditionSpawnModifier(int startingAether)
        {
            StartingAether = startingAether;
        }
        
        public void ApplyTo(IEntitySystemToGamelogicBridgeComponent bridge)
        {
            int sum = StartingAether + bridge.CurrentAether.CurrentAether;
            // A new AetherValue is assigned, with MaxAether copied from the previous value.
            bridge.CurrentAether = new AetherValue(bridge.CurrentAether.MaxAether, sum);
        }
    }
}
