/*
 * Stores an entity's grid cell and facing, both written to savegames, and derives the facing from
 * movement: Update takes the step from the old cell to the new one as the new view direction. A
 * zero step never replaces the facing, so standing still keeps the last direction. Subclasses
 * supply Instantiate.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public abstract class APositionComponent : IPositionComponent, IInstantiableComponent
    {
        [IncludeInSavegame]
        public IntVector2D GridPosition { get; private set; }

        [IncludeInSavegame]
        public IntVector2D ViewDirection { get; private set; }

        protected APositionComponent()
        { }

        protected APositionComponent(IntVector2D gridPosition, IntVector2D viewDirection)
        {
            GridPosition = gridPosition;
            ViewDirection = viewDirection;
        }

        public void Update(IntVector2D gridPosition, bool changeViewDirection = true)
        {
            // Computed before GridPosition is overwritten; e.g. moving from (2,3) to (4,3) gives
            // (2,0), a raw offset and not a unit vector.
            var viewDirection = gridPosition - GridPosition;

            if (changeViewDirection)
            {
                SetViewDirection(viewDirection);
            }

            GridPosition = gridPosition;
        }

        public void SetViewDirection(IntVector2D viewDirection)
        {
            if (viewDirection != IntVector2D.Zero)
            {
                ViewDirection = viewDirection;
            }
        }

        public abstract object Instantiate();
    }
}
