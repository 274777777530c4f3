/*
 * Rounds each component to the nearest int, with halves going away from zero: 2.5 gives 3 and -2.5
 * gives -3.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Core.Compability.Math
{
  public static class Vector2DExtensions
  {
    public static IntVector2D ToIntVector2D(this Vector2D vector2D)
    {
      return new IntVector2D(
          (int)(vector2D.X + ((vector2D.X >= 0) ? 0.5f : -0.5f)),
          (int)(vector2D.Y + ((vector2D.Y >= 0) ? 0.5f : -0.5f)));
    }
  }
}
