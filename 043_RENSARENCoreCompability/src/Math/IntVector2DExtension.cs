/*
 * Converts an IntVector2D to a Vector2D and clamps the magnitude of each of its components.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using System;

namespace RENSAREN.Core.Compability.Math
{
  public static class IntVector2DExtension
  {
    public static Vector2D ToVector2D(this IntVector2D intVector2D)
    {
      return new Vector2D(intVector2D.X, intVector2D.Y);
    }

    /// <summary>
    /// Each component keeps its sign, and its absolute value is capped at value. For example, (-7,
    /// 3) with value 5 gives (-5, 3), and zero stays zero because Math.Sign(0) is 0.
    /// </summary>
    public static IntVector2D ClipAxis(this IntVector2D self, int value)
    {
      return new IntVector2D(
        System.Math.Min(System.Math.Abs(self.X), value) * System.Math.Sign(self.X),
        System.Math.Min(System.Math.Abs(self.Y), value) * System.Math.Sign(self.Y));
    }
  }
}
