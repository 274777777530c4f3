/*
 * Distinguishes direct damage from damage recorded because an agent died.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public enum StatisticsDamageReason
    {
        DirectDamage,
        AgentDied,
    }

}
