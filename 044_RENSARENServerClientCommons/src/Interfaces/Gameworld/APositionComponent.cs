/*
 * Base for components that hold a grid position and a view direction. Subclasses supply the cells
 * the component blocks. The position can be moved later with Update, but the view direction is
 * fixed when the component is built.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public abstract class APositionComponent : IPositionComponent
    {
        public IntVector2D GridPosition { get; private set; }
        public IntVector2D ViewDirection { get; private set; }

        protected APositionComponent(IntVector2D gridPosition, IntVector2D viewDirection)
        {
            GridPosition = gridPosition;
            ViewDirection = viewDirection;
        }

        public void Update(IntVector2D gripPosition)
        {
            GridPosition = gripPosition;
        }

        public abstract IEnumerable<IntVector2D> BlockedGridPositions { get; }
        /// <summary>
        /// By default the spawn cells are the blocked cells. Subclasses can override this to spawn
        /// on a different set.
        /// </summary>
        public virtual IEnumerable<IntVector2D> SpawnGridPositions
        {
            get
            {
                return BlockedGridPositions;
            }
        }
    }
}
