/*
 * Checks grid distance, 2D rotation, cross products and angles, zero-vector normalization and
 * world-to-cell mapping near the grid origin.
 */
using System;
using RENSAREN.Core.Compability.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;
using Xunit;

namespace RENSAREN.Tests
{
    public class MathTests
    {
        [Fact]
        public void GridDistanceCostsOneAndAHalfPerDiagonalStep()
        {
            // From (0, 0) to (4, 2): two diagonal steps at 1.5 each give 3, plus two straight
            // steps, so 5 in either direction.
            Assert.Equal(5f, new IntVector2D(0, 0).CalculateCustomDistance(new IntVector2D(4, 2)));
            Assert.Equal(5f, new IntVector2D(4, 2).CalculateCustomDistance(new IntVector2D(0, 0)));
        }

        [Fact]
        public void RotationAndAnglesFollowTheRotationType()
        {
            Vector2D rotated = Matrix2D.RotationMatrix((float)(Math.PI / 2)) * Vector2D.Right;
            Assert.Equal(0f, rotated.X, 4);
            Assert.Equal(1f, rotated.Y, 4);

            Assert.Equal(1f, Vector2D.CrossProduct(Vector2D.Right, Vector2D.Up));
            // Clockwise from Right to Up gives π/2; counterclockwise gives the remaining 3π/2.
            Assert.Equal(Math.PI / 2, Vector2D.CalculateAngle(Vector2D.Right, Vector2D.Up, RotationType.ClockWise), 4);
            Assert.Equal(3 * Math.PI / 2, Vector2D.CalculateAngle(Vector2D.Right, Vector2D.Up, RotationType.CounterClockwise), 4);
            Assert.Equal(Vector2D.Zero, Vector2D.Normalized(Vector2D.Zero));
        }

        [Fact]
        public void AGridCrossProductIsPositiveCounterclockwiseAndNegativeClockwise()
        {
            Assert.Equal(1f, IntVector2D.CrossProduct(IntVector2D.Right, IntVector2D.Up));
            Assert.Equal(-1f, IntVector2D.CrossProduct(IntVector2D.Up, IntVector2D.Right));
        }

        [Fact]
        public void AWorldPointJustBeforeTheGridOriginMapsToACellOffTheGrid()
        {
            var grid = new GameGrid();
            grid.Initialize(new IntVector2D(4, 4), 2f);

            // With a cell size of 2, x = -1 gives -0.5, which falls in cell -1, left of the grid;
            // y = 5 gives 2.5, which falls in cell 2.
            Assert.Equal(new IntVector2D(-1, 2), grid.MapToCellCoordinates(new Vector2D(-1f, 5f)));
        }
    }
}
