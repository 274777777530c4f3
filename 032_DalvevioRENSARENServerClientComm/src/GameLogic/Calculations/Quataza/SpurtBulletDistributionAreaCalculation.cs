/*
 * Weights the cells of a bullet distribution area. Cells close to the line from the source to the
 * target position get more weight. Cells holding a targetable entity the source can see get a
 * bonus, and cells whose entities the source cannot see are dropped. The cone angle and the bullet
 * count are read from status values of the executing entity. When there are fewer weighted cells
 * than bullets, the list is padded with copies of entries from its start. Range is exposed as
 * MaxRange.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SpurtBulletDistributionAreaCalculation : AnBulletDistributionAreaCalculation
	{
		private const int SPURT_ANGLE_ATTRIBUTE_ID = 262250;
		private const int SKILL_DAMAGE_COUNT_ATTRIBUTE_ID = 262244;

		public int Range { get; set; }

		protected override int MaxRange => Range;

		public float EntityWeightMultiplier = 1.0f;
		private const float DISTANCE_WEIGHT_MULTIPLIER = 1.0f;

		/// <summary>
		/// This is half of mAreaCount times the multiplier. For example, an area count of 6 with
		/// multiplier 1 gives a bonus of 3.0.
		/// </summary>
		private float EntityWeight
		{
			get { return mAreaCount / 2.0f * EntityWeightMultiplier; }
		}

		protected override float GetAngle(ActivityParameters parameters)
		{
			// The angle is 0 when the executing entity has no such status value.
			return parameters.ExecutingEntity.GetStatusValueOrDefault(SPURT_ANGLE_ATTRIBUTE_ID, 0);
		}

		protected override List<IWeightedItem<IntVector2D>> WeightBulletDistribution(ActivityParameters parameters, IEnumerable<IntVector2D> area)
		{
			List<IWeightedItem<IntVector2D>> bulletTrajectoryCells = new List<IWeightedItem<IntVector2D>>() { };
			IRuntimeGrid map = parameters.GameworldInstance.RuntimeGrid;

			IntVector2D intersectionPoint = parameters.TargetPosition;
			// The full angle is halved and used in degrees as the half-width of the cone around
			// the target direction.
			float angle = GetAngle(parameters) / 2;

			foreach (IntVector2D cell in area)
			{
				float weight = DISTANCE_WEIGHT_MULTIPLIER;
				IntVector2D sourcePosition = parameters.Source.GetAgentGridPosition();
				var vectorOfIntersectionPoint = intersectionPoint - sourcePosition;
				Vector2D normalizedVectorOfIntersectionPoint = vectorOfIntersectionPoint.Normalize();

				IntVector2D vectorofCell = cell - sourcePosition;
				Vector2D normalizedVectorofCell = vectorofCell.Normalize();

				float lengthVectorofIntersectionPoint = vectorOfIntersectionPoint.SquaredAbs();
				lengthVectorofIntersectionPoint = (float)System.Math.Sqrt(lengthVectorofIntersectionPoint);
				float lengthVectorOfCell = vectorofCell.SquaredAbs();
				lengthVectorOfCell = (float)System.Math.Sqrt(lengthVectorOfCell);

				float calcAngle = Vector2D.CalculateShortestAngle(normalizedVectorofCell, normalizedVectorOfIntersectionPoint);
				// The cell's offset is split into a part across the source-to-target direction
				// (sin) and a part along it (cos). For example, a cell at distance 5 and 30
				// degrees off gives 2.5 across and about 4.33 along.
				double differentialNormalVector = System.Math.Sin(calcAngle) * lengthVectorOfCell;
				double differentialTargetVector = System.Math.Cos(calcAngle) * lengthVectorOfCell;
				differentialNormalVector = System.Math.Abs(differentialNormalVector);

				// This is the cone's half-width at that distance along the line. For example, a
				// half-angle of 15 degrees and 4.33 along give about 1.16.
				double normalLength = System.Math.Tan((angle * System.Math.PI) / 180) * differentialTargetVector;
				float distanceToTarget = 0;

				// The weight is 1 minus sqrt(across / half-width). Continuing the example, 2.5 /
				// 1.16 is about 2.15, its root about 1.47, and the weight about -0.47, which is
				// zeroed. A cell on the line keeps weight 1. Zeroed cells are still added.
				distanceToTarget = (float)System.Math.Sqrt(differentialNormalVector / normalLength);
				weight -= (distanceToTarget * DISTANCE_WEIGHT_MULTIPLIER);
				if (weight < 0.1f)
				{
					weight = 0;
				}

				// A cell with targetable entities is skipped unless the source has line of sight,
				// with unlimited range, to at least one of them. A kept cell then gets the
				// EntityWeight bonus, even if its distance weight was 0.
				List<Entity> entitiesOnTile = map[cell].GetEntitiesWithTargetableOccupation();
				if (entitiesOnTile.Any())
				{
					bool onTileExists = entitiesOnTile.FirstOrDefault(targetEntity =>
					{
						var sourceLosEntity = LosEntity.FromEntity(parameters.Source);
						var targetLosEntity = LosEntity.FromEntity(targetEntity);
						return parameters.GameworldInstance.LineOfSightEvaluator
							.Evaluate(sourceLosEntity, targetLosEntity, int.MaxValue);
					}) != null;
					if (!onTileExists)
					{
						continue;
					}
					weight += EntityWeight;
				}

				// NaN weights and the zero cell are not added to the list.
				if (!float.IsNaN(weight) && cell != IntVector2D.Zero)
				{
					bulletTrajectoryCells.Add(new WeightedItem<IntVector2D>(cell, weight));
				}
			}

			int bullets = 0;
			if (parameters.ExecutingEntity.TryGetComponent(out StatusValueContainer statusValues))
			{
				// The bullet count is the status value truncated to an int. It is 0 when the
				// container is missing, and then no padding happens.
				bullets = (int) statusValues.GetByIdOrReturnDefault(SKILL_DAMAGE_COUNT_ATTRIBUTE_ID, 0f);
			}

			// Copies keep both the item and the weight. For example, 3 cells and 5 bullets add
			// copies of elements 0 and 1, for 5 entries.
			if (bulletTrajectoryCells.Count > 0 && bulletTrajectoryCells.Count < bullets)
			{
				int countBulletTrajectoryCells = bulletTrajectoryCells.Count;
				int elementToCopy = 0;
				for (int i = 0; i < (bullets-(countBulletTrajectoryCells)); i++)
				{
					var weightedElement = new WeightedItem<IntVector2D>(
						bulletTrajectoryCells.ElementAt(elementToCopy).Item,
						bulletTrajectoryCells.ElementAt(elementToCopy).Weight);
					bulletTrajectoryCells.Add(weightedElement);
					elementToCopy++;
					if (elementToCopy > countBulletTrajectoryCells)
					{
						elementToCopy = 0;
					}
				}
			}			

			return bulletTrajectoryCells;
		}
    }
}
