using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior
{
    /// <summary>
    /// Instantiable component for AI Meta Agents. 
    /// It will have a behavior property, which is an IAI so we can switch out in designer for different behavioral algorithms.
    /// </summary>
    public interface IAIMetaAgentBehaviorComponent : IInstantiableComponent
    {
        /// <summary>
        /// Get the behavior of the component
        /// </summary>
        IAIMetaAgentBehavior GetBehavior();
    }
}
