/*
 * Tests whether an entity carries an IgnoredInDirectPathFindingComponent, giving
 * IModificationApplicableCondition users a component-based filter; the class holds no state.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;


    /// <summary>
    /// Condition holding true when a an entity is ignored for direct path
    /// </summary>
    public class EntityIgnoredForDirectPathCondition : IModificationApplicableCondition
    {
        /// <summary>
        /// Marked UsedImplicitly so tooling does not flag this parameterless constructor as unused,
        /// although nothing shown here calls it.
        /// </summary>
        [UsedImplicitly]
        public EntityIgnoredForDirectPathCondition()
        {
        }

        public bool IsFulfilledBy(Entity testee)
        {
            return testee.HasComponent<IgnoredInDirectPathFindingComponent>();
        }
    }
}
