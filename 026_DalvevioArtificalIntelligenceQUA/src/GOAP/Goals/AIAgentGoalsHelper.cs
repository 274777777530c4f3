/*
 * Turns an agent's behaviour configuration into health thresholds for healing, bandaging and
 * enraging. Each Relative method scales a configured fraction by the maximum of the agent's Health
 * status value, so the threshold follows the agent's health pool. Each Absolute method returns the
 * configured number as it is, without reading health at all.
 */
using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Goals {
    public static class AIAgentGoalsHelper
    {
        public static float HealingHealthThresholdRelative(IAIAgent aiAgent)
        {
            // For example, a maximum health of 200 and a configured fraction of 0.25 give a
            // threshold of 50.
            return aiAgent.AIAgentContext.StatusValueContainer[GameLogicIDs.AgentStatusValues.Health].MaxValue * aiAgent.AIAgentContext.AIBehaviourConfigurationComponent.HealingHealthThresholdRelative;            
        }

        public static float HealingHealthThresholdAbsolute(IAIAgent aiAgent)
        {
            // Not scaled, so the same value applies whatever the agent's maximum health is.
            return aiAgent.AIAgentContext.AIBehaviourConfigurationComponent.HealingHealthThresholdAbsolute;
        }

        public static float BandagingHealthThresholdRelative(IAIAgent aiAgent)
        {
            return aiAgent.AIAgentContext.StatusValueContainer[GameLogicIDs.AgentStatusValues.Health].MaxValue * aiAgent.AIAgentContext.AIBehaviourConfigurationComponent.BandagingHealthThresholdRelative;
        }

        public static float BandagingHealthThresholdAbsolute(IAIAgent aiAgent)
        {
            return aiAgent.AIAgentContext.AIBehaviourConfigurationComponent.BandagingHealthThresholdAbsolute;
        }
        
        public static float EnragingHealthThresholdRelative(IAIAgent aiAgent)
        {
            return aiAgent.AIAgentContext.StatusValueContainer[GameLogicIDs.AgentStatusValues.Health].MaxValue * aiAgent.AIAgentContext.AIBehaviourConfigurationComponent.EnragingHealthThresholdRelative;            
        }

        public static float EnragingHealthThresholdAbsolute(IAIAgent aiAgent)
        {
            return aiAgent.AIAgentContext.AIBehaviourConfigurationComponent.EnragingHealthThresholdAbsolute;
        }
    }
}
