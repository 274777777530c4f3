/*
 * Position component for an object that covers a rectangle of grid cells centred on its
 * GridPosition, listing every covered cell through BlockedGridPositions.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// A <see cref="APositionComponent"/> supporting multiple blocked grid positions.
    /// </summary>
    public class MultiTilePositionComponent : APositionComponent
    {
        
        # region Properties

        /// <summary>
        /// Size in cells along each axis; only the half-size from integer division is used when
        /// listing blocked cells.
        /// </summary>
        public int DimensionX { get; set; }
        public int DimensionY { get; set; }

        # endregion

        #region Overrides of APositionComponent

        /// <summary>
        /// A lazy iterator: GridPosition and the dimensions are read when enumeration starts, not
        /// when the property is fetched, so later changes show up in the cells it yields.
        /// </summary>
        public override IEnumerable<IntVector2D> BlockedGridPositions
        {
            get
            {
                int maxDx, maxDy;
                // Integer division makes each axis span 2·(D/2)+1 cells: D=3 gives offsets -1..1
                // (three cells), D=4 gives -2..2 (five), D=0 gives only offset 0, and a negative D
                // yields nothing.
                maxDx = DimensionX / 2;
                maxDy = DimensionY / 2;

                for (int dx = -maxDx; dx <= maxDx; ++dx)
                {
                    for (int dy = -maxDy; dy <= maxDy; ++dy)
                    {
                        // Cells come out column by column: for 3×3 the order is (-1,-1), (-1,0),
                        // (-1,1), (0,-1) and so on, added to GridPosition.
                        yield return GridPosition + new IntVector2D(dx, dy);
                    }
                }
                    
            }
        }

        # endregion


        # region Constructors

        /// <summary>
        /// Sets GridPosition, grid dimension and ViewDirection initially.
        /// </summary>
        public MultiTilePositionComponent(IntVector2D gridPosition, IntVector2D viewDirection, int dimensionX, int dimensionY)
            : base(gridPosition, viewDirection)
        {
            DimensionX = dimensionX;
            DimensionY = dimensionY;
        }

        # endregion
    }
}
