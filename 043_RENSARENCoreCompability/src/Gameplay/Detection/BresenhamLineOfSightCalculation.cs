/*
 * Walks the grid cells of a Bresenham line from the start toward the target, feeding each cell to
 * the result calculation and returning its result once CheckPoint rejects a cell.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Math;
using System;

namespace RENSAREN.Core.Compability.Gameplay.Detection
{
	public class BresenhamLineOfSightCalculation : ILineOfSightCalculation
	{
		public ILineOfSightResult Execute(IntVector2D from, IntVector2D to, ILineOfSightResultCalculation result)
		{
			IntVector2D cursor = from;
			IntVector2D delta = to - from;
			delta = new IntVector2D(System.Math.Abs(delta.X), System.Math.Abs(delta.Y));
			int error = delta.X - delta.Y;
			IntVector2D deltaX = new IntVector2D(from.X < to.X ? 1 : -1, 0);
			IntVector2D deltaY = new IntVector2D(0, from.Y < to.Y ? 1 : -1);

			// The start cell is checked first, and the loop only ends when CheckPoint returns
			// false.
			while (result.CheckPoint(cursor))
			{
				int doubleError = error * 2;

				if (doubleError > -delta.Y)
				{
					cursor += deltaX;
					error -= delta.Y;
				}
				if (doubleError < delta.X)
				{
					cursor += deltaY;
					error += delta.X;
				}
			}

			return result.Result;
		}
	}
}
