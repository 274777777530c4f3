/*
 * Creates skill activation visualization events from an activity result and an effect feedback
 * builder, aimed either at another agent or at a position. It also hands out the core and
 * character spawn event builders.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public interface IFeedbackFactory
	{
        ActivateSkillVisualizationEvent CreateActivitySystemFeedback(Agent source, Agent target, ActivityResult activityFeedback, IEffectFeedbackBuilder effectFeedbackBuilder);
        /// <summary>
        /// The position overload takes an IntVector2D for activations that have no target Agent.
        /// </summary>
        ActivateSkillVisualizationEvent CreateActivitySystemFeedback(Agent source, IntVector2D targetPosition, ActivityResult activityFeedback, IEffectFeedbackBuilder effectFeedbackBuilder);
        ICoreSpawnVisualizationEventBuilder CoreSpawnVisualizationEventBuilder { get; }
        ICharacterSpawnVisualizationEventBuilder CharacterSpawnVisualizationEventBuilder { get; }
    }
}
