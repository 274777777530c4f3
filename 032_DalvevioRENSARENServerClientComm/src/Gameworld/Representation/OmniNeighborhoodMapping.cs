/*
 * Maps a grid cell to its eight surrounding cells, in both directions. Y grows southward: North is
 * Y-1 and South is Y+1. GenerateNeighbors gives each neighbor cell with the direction from the
 * center toward it. GetOutsideNeighbor does the reverse: it gives the cell on the opposite side,
 * from which a step in a given direction would arrive.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Representation
{
    public abstract class OmniNeighborhoodMapping
    {
        /// <summary>
        /// Returns eight entries, one per compass direction, starting at West and going clockwise.
        /// For (5,5), the entries include (4,4) → NorthWest and (5,6) → South.
        /// </summary>
        public static Dictionary<IntVector2D, DirectionType> GenerateNeighbors(IntVector2D position)
        {
            var dict = new Dictionary<IntVector2D, DirectionType>();
            dict.Add(new IntVector2D(position.X - 1, position.Y), DirectionType.West);
            dict.Add(new IntVector2D(position.X - 1, position.Y - 1), DirectionType.NorthWest);
            dict.Add(new IntVector2D(position.X, position.Y - 1), DirectionType.North);
            dict.Add(new IntVector2D(position.X + 1, position.Y - 1), DirectionType.NorthEast);
            dict.Add(new IntVector2D(position.X + 1, position.Y), DirectionType.East);
            dict.Add(new IntVector2D(position.X + 1, position.Y + 1), DirectionType.SouthEast);
            dict.Add(new IntVector2D(position.X, position.Y + 1), DirectionType.South);
            dict.Add(new IntVector2D(position.X - 1, position.Y + 1), DirectionType.SouthWest);
            return dict;
        }

        /// <summary>
        /// Each case negates the offset GenerateNeighbors uses for that direction. For example,
        /// East with (5,5) yields (4,5), the western cell.
        /// </summary>
        public static IntVector2D GetOutsideNeighbor(IntVector2D position, DirectionType direction)
        {
            switch (direction)
            {
                case DirectionType.East:
                    return new IntVector2D(position.X - 1, position.Y);
                case DirectionType.SouthEast:
                    return new IntVector2D(position.X - 1, position.Y - 1);
                case DirectionType.South:
                    return new IntVector2D(position.X, position.Y - 1);
                case DirectionType.SouthWest:
                    return new IntVector2D(position.X + 1, position.Y - 1);
                case DirectionType.West:
                    return new IntVector2D(position.X + 1, position.Y);
                case DirectionType.NorthWest:
                    return new IntVector2D(position.X + 1, position.Y + 1);
                case DirectionType.North:
                    return new IntVector2D(position.X, position.Y + 1);
                case DirectionType.NorthEast:
                    return new IntVector2D(position.X - 1, position.Y + 1);
                // Any DirectionType value not listed returns the input position unchanged.
                default:
                    return position;
            }
        }
    }
}
