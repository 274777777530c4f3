/*
 * Computes an ActivityResult for an activity used by a source agent, aimed at a position or at
 * another agent (the latter with an ICalculationCache). It also checks skill activation, aether
 * shell availability and whether a core is active.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public interface IActivityDryrunner
    {
        ActivityResult DryrunActivity(ulong activityId, int sourceAgentId, IntVector2D targetPosition);

        ActivityResult DryrunActivity(ulong activityId, int sourceAgentId, int targetAgentId,
            ICalculationCache calculationCache);

        bool IsSkillActivatable( ulong activityId, int agentId );
        bool IsAetherShellAvailable( ulong aetherShellId, int coreId );

        bool IsCoreActive( int agentId );
    }
}
