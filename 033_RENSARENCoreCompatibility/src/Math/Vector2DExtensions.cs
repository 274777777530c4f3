/*
 * Float 2D vector helpers: rounding to grid positions, quarter-turn rotations, normalizing,
 * projection and a segment intersection test. LineIntersection first rejects segments whose X or Y
 * ranges do not overlap. It then solves the two parametric line equations and checks that both
 * parameters fall within their segments.
 */
namespace RENSAREN.Core.Compatibility.Math
{
  public static class Vector2DExtensions
  {
    public static IntVector2D RoundToIntVector2D(this Vector2D vector2D)
    {
      // Rounds half away from zero by adding ±0.5 before the cast truncates: 2.5 gives 3, -2.5
      // gives -3 and -2.4 gives -2.
      return new IntVector2D((int) (vector2D.X + (vector2D.X >= 0.0f ? 0.5f : -0.5f)), (int) (vector2D.Y + (vector2D.Y >= 0.0f ? 0.5f : -0.5f)));
    }

    /// <summary>
    /// The line through the position whose normal is the direction: points the direction
    /// points to lie at a positive distance from it.
    /// </summary>
    public static Ray CalculateRayInDirection(this Vector2D position, Vector2D direction)
    {
      return new Ray(position, direction);
    }

    /// <summary>
    /// Left and RotateClockwise both give (-Y, X), and Right and RotateCounterClockwise both give
    /// (Y, -X); for example, (1,0) becomes (0,1) and (0,-1) respectively.
    /// </summary>
    public static Vector2D Left(this Vector2D vector2D)
    {
      return new Vector2D(-vector2D.Y, vector2D.X);
    }

    public static Vector2D Right(this Vector2D vector2D)
    {
      return new Vector2D(vector2D.Y, -vector2D.X);
    }

    public static Vector2D Normalize(this Vector2D self)
    {
      // A zero vector divides by zero length and gives NaN components rather than an exception.
      float length = self.Abs();
      return new Vector2D(self.X / length, self.Y / length);
    }

    public static Vector2D RotateClockwise(this Vector2D self)
    {
      return new Vector2D(-self.Y, self.X);
    }

    public static Vector2D RotateCounterClockwise(this Vector2D self)
    {
      return new Vector2D(self.Y, -self.X);
    }

    public static Vector2D ProjectOnto(this Vector2D self, Vector2D projectTo)
    {
      float dotProduct = Vector2D.DotProduct(projectTo, self);
      float squaredLength = projectTo.SquaredAbs();
      // Scales projectTo by the dot product over its squared length: (3,4) onto (2,0) gives
      // 6/4·(2,0) = (3,0). A zero projectTo gives NaN.
      return dotProduct / squaredLength * projectTo;
    }

    /// <summary>
    /// Tests whether segment p1–p2 meets segment p3–p4. On success it writes the crossing point to
    /// intersection, and otherwise it leaves intersection untouched.
    /// </summary>
    public static bool LineIntersection(Vector2D p1, Vector2D p2, Vector2D p3, Vector2D p4, ref Vector2D intersection)
    {
      float deltaX1 = (float) (p2.X - (double) p1.X);
      // deltaX2 runs from p4 to p3, the reverse direction of deltaX1, and the range checks below
      // order p3 and p4 by its sign.
      float deltaX2 = (float) (p3.X - (double) p4.X);
      float minX1;
      float maxX1;
      if ((double) deltaX1 < 0.0)
      {
        minX1 = p2.X;
        maxX1 = p1.X;
      }
      else
      {
        maxX1 = p2.X;
        minX1 = p1.X;
      }
      // Quick reject on X: the second segment's X range must overlap [minX1, maxX1]; the same test
      // follows on Y.
      if ((double) deltaX2 > 0.0)
      {
        if (maxX1 < p4.X || p3.X < minX1)
          return false;
      }
      else if (maxX1 < p3.X || p4.X < minX1)
        return false;
      float deltaY1 = (float) (p2.Y - (double) p1.Y);
      float deltaY2 = (float) (p3.Y - (double) p4.Y);
      float minY1;
      float maxY1;
      if ((double) deltaY1 < 0.0)
      {
        minY1 = p2.Y;
        maxY1 = p1.Y;
      }
      else
      {
        maxY1 = p2.Y;
        minY1 = p1.Y;
      }
      if ((double) deltaY2 > 0.0)
      {
        if (maxY1 < p4.Y || p3.Y < minY1)
          return false;
      }
      else if (maxY1 < p3.Y || p4.Y < minY1)
        return false;
      float offsetX = p1.X - p3.X;
      float offsetY = p1.Y - p3.Y;
      // numerator1 and numerator2 are the parametric numerators along each segment. Both must lie
      // between 0 and the denominator, whatever the sign of the denominator.
      float numerator1 = deltaY2 * offsetX - deltaX2 * offsetY;
      // A zero denominator means the segments are parallel or collinear.
      float denominator = deltaY1 * deltaX2 - deltaX1 * deltaY2;
      if ((double) denominator > 0.0)
      {
        if ((double) numerator1 < 0.0 || (double) numerator1 > (double) denominator)
          return false;
      }
      else if ((double) numerator1 > 0.0 || (double) numerator1 < (double) denominator)
        return false;
      float numerator2 = deltaX1 * offsetY - deltaY1 * offsetX;
      if ((double) denominator > 0.0)
      {
        if ((double) numerator2 < 0.0 || (double) numerator2 > (double) denominator)
          return false;
      }
      else if ((double) numerator2 > 0.0 || (double) numerator2 < (double) denominator)
        return false;
      // A zero denominator can pass the range tests above only when both numerators are zero,
      // which is the collinear case; that case is rejected here.
      if ((double) denominator == 0.0)
        return false;
      // The point lies numerator1/denominator of the way from p1 to p2. Example: (0,0)–(2,2)
      // against (0,2)–(2,0) gives deltas (2,2) and (-2,2) and offset (0,-2), so numerator1 = -4
      // and denominator = -8; the ratio is 0.5 and the point is (1,1).
      float stepX = numerator1 * deltaX1;
      float x = p1.X + stepX / denominator;
      float stepY = numerator1 * deltaY1;
      float y = p1.Y + stepY / denominator;
      intersection = new Vector2D(x, y);
      return true;
    }
  }
}
