/*
 * Stores a cell's cover direction, side direction and cover type, all set only in the constructor,
 * and works out from the two directions which side the cover is on.
 */
using RENSAREN.Client.Interfaces.Visualization.CoverEvaluation;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Visualization.Cover
{
    public class CoverInformation : ICoverInformation
    {
        public CoverInformation(IntVector2D direction, IntVector2D side, CellCoverType type)
        {
            Direction = direction;
            SideDirection = side;
            Type = type;
        }

        public IntVector2D Direction { get; private set; }

        public IntVector2D SideDirection { get; private set; }

        public CoverSide Side
        {
            get
            {
                // Sign of the 2D cross product: Direction (1,0) with SideDirection (0,1) gives 1 >
                // 0, so Right; parallel vectors give 0 and fall to Left.
                return Direction.X * SideDirection.Y - Direction.Y * SideDirection.X > 0 ? CoverSide.Right : CoverSide.Left;
            }
        }

        public CellCoverType Type { get; private set; }
    }
}
