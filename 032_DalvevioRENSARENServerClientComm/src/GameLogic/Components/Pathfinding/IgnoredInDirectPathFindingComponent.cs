using RENSAREN.Core.Compatibility.Components;

using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    /// <summary>
    /// Marker component for entities, which shall not be treated while dealing with indirect path finding
    /// </summary>
    public class IgnoredInDirectPathFindingComponent : IInstantiableComponent
    {
        /// <summary>
        /// The marker carries no state, so a new empty instance is a complete copy.
        /// </summary>
        public object Instantiate()
        {
            return new IgnoredInDirectPathFindingComponent();
        }
    }
}
