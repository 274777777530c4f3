/*
 * Source condition that passes when the target cell already holds an entity built from the same
 * template as the executing entity.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class TargetPositionHasSameObjectCondition : ASourceCondition
	{
		/// <summary>
		/// Chooses between OriginalTargetPosition and TargetPosition. It defaults to false, so the
		/// current target position is used.
		/// </summary>
		public bool UseOriginalTargetPosition { get; set; }

		public TargetPositionHasSameObjectCondition()
			: base()
		{
		}

		public override bool IsFulfilledBy(ActivityParameters context)
		{
			var destination = UseOriginalTargetPosition 
							? context.OriginalTargetPosition 
							: context.TargetPosition;

			var originEntity = context.ExecutingEntity;
			var templateComponent = originEntity.GetComponent<TemplateReferenceComponent>();
			// An executing entity without a template reference cannot match anything, so the
			// condition fails.
			if (templateComponent == null)
				return false;

			if (!context.GameworldInstance.RuntimeGrid.IsPositionOnGrid(destination))
				return false;

			var entitiesAtTargetPosition = context.GameworldInstance.RuntimeGrid[destination].Entities;
			// A match needs the same template reference and a PositionComponent whose grid
			// position equals the destination. The executing entity itself counts if it is listed
			// in that cell.
			foreach (var entityAtTargetPosition in entitiesAtTargetPosition)
			{
				var referenceComponentAtPosition = entityAtTargetPosition.GetComponent<TemplateReferenceComponent>();
				if (referenceComponentAtPosition != null
					&& referenceComponentAtPosition.Reference == templateComponent.Reference)
				{
					var posComponent = entityAtTargetPosition.GetComponent<PositionComponent>();
					if (posComponent != null)
					{
						if (posComponent.GridPosition.Equals(destination))
							return true;
					}
				}
			}
			return false;
		}
	}
}
