/*
 * Maps agent presentation data onto the visualization and faction records that the visual
 * gameworld uses.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    internal static class AgentPresentationDataExtensions
    {
        /// <summary>
        /// Copies four fields across unchanged.
        /// </summary>
        public static IVisualizationData GetVisualizationData(this AgentPresentationData agentData)
        {
            return new VisualizationData
            {
                MovementSpeed = agentData.MovementSpeed,
                VisualActivity = agentData.VisualActivity,
                DeathTimeline = agentData.DeathTimeline,
                AetherTimeline = agentData.AetherTimeline
            };
        }

        /// <summary>
        /// With a null Faction, the result is an empty FactionData whose fields keep their
        /// defaults. Otherwise the faction's LongDescription becomes Description, and the other
        /// three fields copy across by name.
        /// </summary>
        public static IFactionData GetFactionData(this AgentPresentationData presentationData)
        {
            var result = new FactionData();

            if (presentationData.Faction != null)
            {
                result.Name = presentationData.Faction.Name;
                result.Icon = presentationData.Faction.Icon;
                result.Description = presentationData.Faction.LongDescription;
                result.InternalName = presentationData.Faction.InternalName;
            }

            return result;
        }
    }
}
