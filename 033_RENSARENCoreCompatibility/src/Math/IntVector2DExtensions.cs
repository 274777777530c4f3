/*
 * Grid helpers for integer 2D positions: conversion to float vectors, quarter-turn perpendiculars,
 * neighbour tests, distance measures and a centroid. ToVector3D maps the grid onto the X–Z plane
 * with Y set to zero.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace RENSAREN.Core.Compatibility.Math
{
  public static class IntVector2DExtensions
  {
    public static Vector2D ToVector2D(this IntVector2D intVector2D)
    {
      return new Vector2D(intVector2D.X, intVector2D.Y);
    }

    public static Vector3D ToVector3D(this IntVector2D intVector2D)
    {
      return new Vector3D(intVector2D.X, 0.0f, intVector2D.Y);
    }

    /// <summary>
    /// Limits each component's magnitude to value and keeps its sign: (5,-2) clipped to 3 gives
    /// (3,-2).
    /// </summary>
    public static IntVector2D ClipAxis(this IntVector2D self, int value)
    {
      return new IntVector2D(System.Math.Min(System.Math.Abs(self.X), value) * System.Math.Sign(self.X), System.Math.Min(System.Math.Abs(self.Y), value) * System.Math.Sign(self.Y));
    }

    /// <summary>
    /// Rotates by a quarter turn: (1,0) becomes (0,-1) here, while LeftPerpendicular gives (0,1).
    /// </summary>
    public static IntVector2D RightPerpendicular(this IntVector2D self)
    {
      return new IntVector2D(self.Y, -self.X);
    }

    public static IntVector2D LeftPerpendicular(this IntVector2D self)
    {
      return new IntVector2D(-self.Y, self.X);
    }

    public static bool IsAdjacent(this IntVector2D self, IntVector2D other)
    {
      int deltaX = other.X - self.X;
      int deltaY = other.Y - self.Y;
      // A squared distance of at most 2 covers the eight neighbours and the position itself: (1,1)
      // gives 2, while (2,0) gives 4 and is rejected.
      return deltaX * deltaX + deltaY * deltaY <= 2;
    }

    /// <summary>
    /// The longer axis counts fully and the shorter one counts half. Example: a delta of (4,2)
    /// gives 4 + 0.5·2 = 5.
    /// </summary>
    public static float CalculateCustomDistance(this IntVector2D self, IntVector2D other)
    {
      IntVector2D delta = other - self;
      int distanceX = System.Math.Abs(delta.X);
      int distanceY = System.Math.Abs(delta.Y);
      if (distanceX >= distanceY)
        return distanceX + 0.5f * distanceY;
      return distanceY + 0.5f * distanceX;
    }

    /// <summary>
    /// Averages the positions as floats in one pass over the sequence; an empty sequence throws
    /// DivideByZeroException. Example: (0,0), (2,0) and (1,3) give (1,1).
    /// </summary>
    public static Vector2D CenterOfGravity(this IEnumerable<IntVector2D> positions)
    {
      int count = 0;
      Vector2D sum = Vector2D.Zero;
      foreach (IntVector2D position in positions)
      {
        sum += new Vector2D(position.X, position.Y);
        ++count;
      }
      if (count > 0)
        return sum / count;
      throw new DivideByZeroException("No positions in array!");
    }

    public static IntVector2D HalfwayTo(this IntVector2D self, IntVector2D other)
    {
      IntVector2D halfOffset = (other - self) / 2;
      return self + halfOffset;
    }

    public static IntVector2D Towards(this IntVector2D self, IntVector2D other)
    {
      return other - self;
    }

    public static float DistanceTo(this IntVector2D self, IntVector2D other)
    {
      return (other - self).Abs();
    }

    public static float DistanceToSquared(this IntVector2D self, IntVector2D other)
    {
      return (other - self).SquaredAbs();
    }

    public static IntVector2D[] CreateAdjacentPositions(this IntVector2D position)
    {
      // Order is row by row from Y-1 to Y+1, left to right within each row, and the position
      // itself is left out.
      return new IntVector2D[8]
      {
        new IntVector2D(position.X - 1, position.Y - 1),
        new IntVector2D(position.X, position.Y - 1),
        new IntVector2D(position.X + 1, position.Y - 1),
        new IntVector2D(position.X - 1, position.Y),
        new IntVector2D(position.X + 1, position.Y),
        new IntVector2D(position.X - 1, position.Y + 1),
        new IntVector2D(position.X, position.Y + 1),
        new IntVector2D(position.X + 1, position.Y + 1)
      };
    }
  }
}
