/*
 * Gives an agent a fixed starting health when it spawns: applying it writes the value fixed at
 * construction into the bridge component's CurrentHealth.
 */
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class HealthSpawnModifier : IAgentSpawnModifier
    {
        public int StartingHealth { get; private set; }

        public HealthSpawnModifier(int startingHealth)
        {
            StartingHealth = startingHealth;
        }

        /// <summary>
        /// Overwrites any existing health as is, with no clamping, so a zero or negative value
        /// passes straight through.
        /// </summary>
        public void ApplyTo(IEntitySystemToGamelogicBridgeComponent bridge)
        {
            bridge.CurrentHealth = StartingHealth;
        }
    }
}
