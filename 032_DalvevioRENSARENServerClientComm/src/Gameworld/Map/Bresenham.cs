/*
 * Traces a grid line from source to dest with a Bresenham-style walk and returns the grid links
 * crossed on the way. Each step moves along x, along y, or both, whichever keeps the error term
 * smallest. Whenever the walked position lands in a different runtime cell, the link from the
 * previous cell to the new one is appended. The walk returns null when dest is beyond the sight
 * range. It stops early, keeping the links found so far, on leaving the grid, on reaching a cell
 * with no link from the previous cell, or once the current cell's position equals dest.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
  public class Bresenham : IBresenham
  {
    private readonly IRuntimeGrid mGrid;
    private int mInitialCapacity;
    private float mSquaredMaxSightRange;
    private static readonly List<IRuntimeGridLink> sEmptyResult = new List<IRuntimeGridLink>();

    public Bresenham(IRuntimeGrid grid, float maxSightRange = float.MaxValue)
    {
      mGrid = grid;

      SetMaxSightRange(maxSightRange);
    }

    public void SetMaxSightRange(float maxSightRange)
    {
      // Integer division after the ceiling gives the start capacity: a range of 10 gives 5, and
      // the default float.MaxValue is clamped to 30, giving 15.
      mInitialCapacity = (int)Math.Ceiling(Math.Min(maxSightRange, 30f))/2; // Divisor corresponds to WALL_THICKNESS in MapCreator.cs)
      // Stored squared so Resolve can compare without a square root; float.MaxValue squared
      // becomes infinity, so the default range rejects no path.
      mSquaredMaxSightRange = maxSightRange * maxSightRange;
    }

    public List<IRuntimeGridLink> Resolve(IntVector2D source, IntVector2D dest)
    {
      int x0 = source.X;
      int y0 = source.Y;
      int x1 = dest.X;
      int y1 = dest.Y;

      // Out of range gives null, while in range but blocked gives a possibly empty list, so
      // callers can tell the two apart.
      if (SquaredDistance(x0, y0, x1, y1) > mSquaredMaxSightRange) return null;

      var linksOnPath = new List<IRuntimeGridLink>(mInitialCapacity);
      int dx = Math.Abs(x1 - x0);
      int dy = Math.Abs(y1 - y0);
      int xInc = (x0 < x1 ? 1 : -1);
      int yInc = (y0 < y1 ? 1 : -1);

      int error = 0;

      // Each step advances at least one axis, so dx + dy + 1 iterations cover the whole line.
      int tbVisited = dx + dy + 1;

      var originRuntimeGridPosition = source;
      var destinationRuntimeGridPosition = dest;
      var originRuntimeGridCell = mGrid[source];
      for (int i = 0; i < tbVisited; ++i)
      {
        // Compares the position of the last entered cell, so when source equals dest the result is
        // an empty list.
        if (originRuntimeGridPosition.X == destinationRuntimeGridPosition.X && originRuntimeGridPosition.Y == destinationRuntimeGridPosition.Y)
        {
          break;
        }

        var runtimeGridPosition = new IntVector2D(x0, y0);
        if (!mGrid.IsPositionOnGrid(runtimeGridPosition))
        {
          return linksOnPath;
        }

        IRuntimeGridCell currentRuntimeGridCell = mGrid[runtimeGridPosition];

        // Neighbouring positions inside the same cell add nothing; a link is recorded only on
        // entering a new cell.
        if(currentRuntimeGridCell != originRuntimeGridCell)
        {
          IRuntimeGridLink nextLink = originRuntimeGridCell.Links.GetByCellId(currentRuntimeGridCell.Id);
          if(nextLink == null)
          {
            // Two cells with no connecting link end the walk, so only links actually passed are
            // returned.
            break;
          }

          linksOnPath.Add(nextLink);
          originRuntimeGridCell = currentRuntimeGridCell;
          originRuntimeGridPosition = currentRuntimeGridCell.Position;
        }

        int error1 = error + dy;
        int error2 = error - dx;
        int error1Abs = Math.Abs(error1);
        int error2Abs = Math.Abs(error2);
        // For dx=3, dy=1 starting at error 0, the walk steps x (error 1), then diagonally because
        // |2| equals |-2| (error -1), then x again: (0,0) to (1,0) to (2,1) to (3,1).
        if (error1Abs < error2Abs)
        {
          // The ushort cast wraps a step below zero to 65535, which the IsPositionOnGrid test then
          // sees on the next iteration.
          x0 = (ushort)(x0 + xInc);
          error = error1;
        }
        else if (error1Abs > error2Abs)
        {
          y0 = (ushort)(y0 + yInc);
          error = error2;
        }
        else
        {
          x0 = (ushort)(x0 + xInc);
          y0 = (ushort)(y0 + yInc);
          error = error + dy - dx;
        }
      }

      return linksOnPath;
    }

    private static int SquaredDistance(int x1, int y1, int x2, int y2)
    {
      return (x1 - x2)*(x1 - x2) + (y1 - y2)*(y1 - y2);
    }
  }
}
