/*
 * Makes every entity on the cells of the activity's target area a target of the activity. An
 * entity is kept only if Condition is null or the entity fulfils it, checked with parameters built
 * for that entity.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class EntitiesFromTargetAreaAsTargetsCalculation : ASourceCalculation
	{
		public IEntityCondition Condition { get; set; }

		public override void ApplyTo(ActivityParameters activityParameters)
		{
			IEnumerable<Entity> entities = activityParameters.TargetArea
				.SelectMany((IntVector2D p) => activityParameters.GameworldInstance.RuntimeGrid.GetEntitiesFromPosition(p))
				.Where((Entity entity) => Condition == null || Condition.IsFulfilledBy(new EntityCalculationParameters(entity, activityParameters)));

			// The query is lazy, so it runs only when the loop enumerates it. Clearing first
			// discards any earlier targets, so the area's entities replace them rather than add to
			// them.
			activityParameters.TargetWorkspaces.Clear();
			foreach (Entity entity in entities)
			{
				activityParameters.AddTarget(entity);
			}
		}
	}
}
