/*
 * A fallback IActivityDryrunner whose checks all answer false. No skill counts as activatable, no
 * aether shell as available and no core as active, for any activity or agent id. Callers using
 * these checks therefore see every such request refused.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;


namespace RENSAREN.ServerClientCommons.Gameworld
{

    public class DefaultActivityDryrunner : IActivityDryrunner
    {
        public ActivityResult DryrunActivity(ulong activityId, int sourceAgentId, IntVector2D targetPosition)
        {
            throw new NotImplementedException();
        }

        public ActivityResult DryrunActivity(ulong activityId, int sourceAgentId, int targetAgentId,
            ICalculationCache calculationCache)
        {
            throw new NotImplementedException();
        }

        public bool IsSkillActivatable(ulong activityId, int agentId)
        {
            return false;
        }

        public bool IsAetherShellAvailable(ulong activityId, int agentId)
        {
            return false;
        }

        public bool IsCoreActive(int agentId)
        {
            return false;
        }
    }

}
