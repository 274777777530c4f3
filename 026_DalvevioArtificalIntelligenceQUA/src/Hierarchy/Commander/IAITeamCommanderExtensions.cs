using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander
{
    /// <summary>
    /// Extensions for the AI Team Commander
    /// </summary>
    public interface IAITeamCommanderExtensions
    {
        /// <summary>
        /// Excute an activity on the environment
        /// </summary>
        /// <param name="activityId"></param>
        void ExecuteActivity(
            int activityId,
            ITriggerActivityContext activityContext,
            Entity source,
            params Entity[] targets);

        /// <summary>
        /// Executes the activity on environment.
        /// </summary>
        void ExecuteActivityOnEnvironment(
            int activityId,
            ITriggerActivityContext activityContext);
    }
}
