namespace RENSAREN.Core.Compatibility.Math
{
  public static class Vector2DExtensions
  {
    /// <summary>
    /// Rounds half away from zero: 1.5 gives 2 and -1.5 gives -2, whereas a plain cast would
    /// truncate both toward zero.
    /// </summary>
    public static IntVector2D RoundToIntVector2D(this Vector2D vector2D)
    {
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

    public static Vector2D Left(this Vector2D vector2D)
    {
      return new Vector2D(-vector2D.Y, vector2D.X);
    }

    public static Vector2D Right(this Vector2D vector2D)
    {
      return new Vector2D(vector2D.Y, -vector2D.X);
    }

    /// <summary>
    /// A zero-length vector divides by zero and gives NaN components.
    /// </summary>
    public static Vector2D Normalize(this Vector2D self)
    {
      float num = self.Abs();
      return new Vector2D(self.X / num, self.Y / num);
    }

    /// <summary>
    /// Gives the same result as Left. Whether that is clockwise depends on the axis orientation of
    /// the caller.
    /// </summary>
    public static Vector2D RotateClockwise(this Vector2D self)
    {
      return new Vector2D(-self.Y, self.X);
    }

    public static Vector2D RotateCounterClockwise(this Vector2D self)
    {
      return new Vector2D(self.Y, -self.X);
    }

    /// <summary>
    /// Divides by the squared length of projectTo, so a zero projectTo gives NaN.
    /// </summary>
    public static Vector2D ProjectOnto(this Vector2D self, Vector2D projectTo)
    {
      float num1 = Vector2D.DotProduct(projectTo, self);
      float num2 = projectTo.SquaredAbs();
      return num1 / num2 * projectTo;
    }

    /// <summary>
    /// Segment-to-segment test, not a test on infinite lines. intersection is written only when the
    /// method returns true.
    /// </summary>
    public static bool LineIntersection(Vector2D p1, Vector2D p2, Vector2D p3, Vector2D p4, ref Vector2D intersection)
    {
      // A bounding-box rejection on X comes first, then on Y, before the cross products are
      // computed.
      float num1 = (float) (p2.X - (double) p1.X);
      float num2 = (float) (p3.X - (double) p4.X);
      float num3;
      float num4;
      if ((double) num1 < 0.0)
      {
        num3 = p2.X;
        num4 = p1.X;
      }
      else
      {
        num4 = p2.X;
        num3 = p1.X;
      }
      if ((double) num2 > 0.0)
      {
        if ((double) num4 < p4.X || p3.X < (double) num3)
          return false;
      }
      else if ((double) num4 < p3.X || p4.X < (double) num3)
        return false;
      float num5 = (float) (p2.Y - (double) p1.Y);
      float num6 = (float) (p3.Y - (double) p4.Y);
      float num7;
      float num8;
      if ((double) num5 < 0.0)
      {
        num7 = p2.Y;
        num8 = p1.Y;
      }
      else
      {
        num8 = p2.Y;
        num7 = p1.Y;
      }
      if ((double) num6 > 0.0)
      {
        if ((double) num8 < p4.Y || p3.Y < (double) num7)
          return false;
      }
      else if ((double) num8 < p3.Y || p4.Y < (double) num7)
        return false;
      float num9 = p1.X - p3.X;
      float num10 = p1.Y - p3.Y;
      // num11 and num13 are the parametric numerators along each segment. Both must lie between 0
      // and the denominator num12, whatever the sign of num12.
      float num11 = num6 * num9 - num2 * num10;
      float num12 = num5 * num2 - num1 * num6;
      if ((double) num12 > 0.0)
      {
        if ((double) num11 < 0.0 || (double) num11 > (double) num12)
          return false;
      }
      else if ((double) num11 > 0.0 || (double) num11 < (double) num12)
        return false;
      float num13 = num1 * num10 - num5 * num9;
      if ((double) num12 > 0.0)
      {
        if ((double) num13 < 0.0 || (double) num13 > (double) num12)
          return false;
      }
      else if ((double) num13 > 0.0 || (double) num13 < (double) num12)
        return false;
      // Parallel or collinear segments are reported as not intersecting, even when they overlap.
      if ((double) num12 == 0.0)
        return false;
      float num14 = num11 * num1;
      float x = p1.X + num14 / num12;
      float num15 = num11 * num5;
      float y = p1.Y + num15 / num12;
      intersection = new Vector2D(x, y);
      return true;
    }
  }
}
