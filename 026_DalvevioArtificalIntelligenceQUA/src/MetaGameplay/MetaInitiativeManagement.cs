using System.Collections.Generic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    /// <summary>
    /// Decides in which order a faction's meta-gameplay agents act. Meta agents carry no
    /// initiative of their own, so they act in the order the turn system made them activatable;
    /// the caller gets its own list and may change it freely.
    /// </summary>
    public class MetaInitiativeManagement
    {
        public List<IAIMetaGameplayAgent> GetAgentsInActingOrder(List<IAIMetaGameplayAgent> activatableAgents)
        {
            return activatableAgents == null
                ? new List<IAIMetaGameplayAgent>()
                : new List<IAIMetaGameplayAgent>(activatableAgents);
        }
    }
}
