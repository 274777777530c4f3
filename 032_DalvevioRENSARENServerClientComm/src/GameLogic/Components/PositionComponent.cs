/*
 * Holds an entity's grid position and view direction through the base class, and is marked to be
 * saved when it is added to an entity at runtime.
 */
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class PositionComponent : APositionComponent
    {
        public PositionComponent()
        {
        }

        public PositionComponent(IntVector2D gridPosition, IntVector2D viewDirection) : base(gridPosition, viewDirection)
        {
        }

        /// <summary>
        /// The copy starts at the same grid position and facing as this one.
        /// </summary>
        public override object Instantiate()
        {
            return new PositionComponent(GridPosition, ViewDirection);
        }
    }
}
