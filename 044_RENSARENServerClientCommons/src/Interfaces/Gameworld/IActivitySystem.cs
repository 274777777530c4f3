/*
 * Runs an activity from a source agent at a position or at another agent, returning an
 * ActivateSkillVisualizationEvent.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public interface IActivitySystem
    {
        ActivateSkillVisualizationEvent RunActivity ( ulong activityId, Agent sourceAgent, IntVector2D targetPosition );
        ActivateSkillVisualizationEvent RunActivity ( ulong activityId, Agent sourceAgent, Agent targetAgent );        
    }
}
