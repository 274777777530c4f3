/*
 * Sets animator parameters for dropping a carried entity. The drop calculation finds the entity
 * the source carries and queues a result on it. When applied, that result works out the height
 * difference between the target cell and the carrier's cell, the carrier's body type, and whether
 * both cells are the same. It then queues two ChangeAnimatorParametersCalculationResults with
 * identical values, one for the carrier and one for the carried entity. The pickup calculation
 * reuses this same result type.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
	public class SetAnimatorDropDownParameterCalculation : AnEntityCalculation {
		public override void ApplyTo(EntityCalculationParameters entityCalculationParameters) {
			CarriedEntityComponent component;
			// Nothing is queued when the source has no CarriedEntityComponent or carries nothing.
			if(entityCalculationParameters.Source.TryGetComponent(out component) && component.Entity != null) {
				entityCalculationParameters.ResultBuilder.AddEntityResult(component.Entity,
				new SetAnimatorCarryParameterCalculationResult(component.Entity,
				entityCalculationParameters.Source,
				entityCalculationParameters.OriginalTargetPosition));
			}
		}
	}

	public class SetAnimatorCarryParameterCalculationResult : ACalculationResult {
		private readonly Entity mSource;
		/// <summary>
		/// Grid cell the carried entity ends up at; it is compared with the carrier's current cell.
		/// </summary>
		private readonly global::RENSAREN.Core.Compatibility.Math.IntVector2D mTargetPosition;

		public SetAnimatorCarryParameterCalculationResult(Entity target, Entity source, global::RENSAREN.Core.Compatibility.Math.IntVector2D targetPosition) : base(target) {
			mSource = source;
			mTargetPosition = targetPosition;
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
			// The result changes no state itself; it only returns queued follow-up results.
			var result = new LogicStateResult {QueuedResults = new System.Collections.Generic.List<ICalculationResult>()};

			var gridSystem = gameworldInstance.RuntimeGrid;

			var heightAtPosition = gridSystem[mTargetPosition].Height;
			var heightAtSource = gridSystem[mSource.GetAgentGridPosition()].Height;
			// E.g. a target cell one lower than the carrier's gives 1 - (-1) = 2, and a cell at
			// the same height gives 1.
			var heightRelativeToSource = 1f - (heightAtPosition - heightAtSource);

			// Stays 0 when the source has no BodyTypeComponent.
			var bodyTypeId = 0;
			BodyTypeComponent bodyTypeComponent;
			if(mSource.TryGetComponent(out bodyTypeComponent)) {
				bodyTypeId = bodyTypeComponent.AnimatorBodyTypeId;
			}

			var isSamePosition = mTargetPosition == mSource.GetAgentGridPosition();

			// The int cast truncates the float height toward zero, so 1.5 becomes 1.
			var carrierResult = new ChangeAnimatorParametersCalculationResult(mSource, new VisualGameworld.Animations.IAnimatorChange[]{ 
			new VisualGameworld.Animations.AnimatorParameterChangeInt(VisualGameworld.Animations.Parameters.AnimatorParameters.DropDownHeight, (int)heightRelativeToSource),
			new VisualGameworld.Animations.AnimatorParameterChangeInt(VisualGameworld.Animations.Parameters.AnimatorParameters.BodyType, bodyTypeId),
			new VisualGameworld.Animations.AnimatorParameterChangeBool(VisualGameworld.Animations.Parameters.AnimatorParameters.IsSamePosition, isSamePosition) 
			});
			var carriedResult = new ChangeAnimatorParametersCalculationResult(Target, new VisualGameworld.Animations.IAnimatorChange[]{ new VisualGameworld.Animations.AnimatorParameterChangeInt(VisualGameworld.Animations.Parameters.AnimatorParameters.DropDownHeight, (int)heightRelativeToSource),
			new VisualGameworld.Animations.AnimatorParameterChangeInt(VisualGameworld.Animations.Parameters.AnimatorParameters.BodyType, bodyTypeId),
			new VisualGameworld.Animations.AnimatorParameterChangeBool(VisualGameworld.Animations.Parameters.AnimatorParameters.IsSamePosition, isSamePosition) 
			});

			result.QueuedResults.Add(carrierResult);
			result.QueuedResults.Add(carriedResult);

			return result;
		}
	}
}
