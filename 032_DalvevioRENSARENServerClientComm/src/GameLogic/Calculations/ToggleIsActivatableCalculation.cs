/*
 * Flips the IsActivatable flag on the activity's source. The calculation only queues a
 * ToggleIsActivatableCalculationResult for the source. Applying that result inverts the flag on
 * the source's GameplayPropertiesComponent, and its visualization refreshes the target's visual
 * state from its gameplay properties.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class ToggleIsActivatableCalculation : ASourceCalculation
	{
		public ToggleIsActivatableCalculation()
		{
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
			activityContext.ResultBuilder.AddSourceResult(new ToggleIsActivatableCalculationResult(activityContext.Source));
		}
	}

    public class ToggleIsActivatableCalculationResult : ACalculationResult
	{
		private GameplayPropertiesComponent mGameplayPropertiesComponent;

		public ToggleIsActivatableCalculationResult(Entity target) : base(target)
		{
		}

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			// Read and inverted at apply time, so applying twice restores the original value: true
			// becomes false, then true again.
			mGameplayPropertiesComponent = entitySystem.GetComponent<GameplayPropertiesComponent>(Target);
			var isActivatable = mGameplayPropertiesComponent.IsActivatable;
			mGameplayPropertiesComponent.IsActivatable = !isActivatable;
			return ControlFlowResult.Continue;
		}

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			// Built from Target alone. It does not depend on whether ApplySingleStateChange has
			// run.
			return visualizationItemFactory.CreateGameplaypropertiesChangesUpdateVisualStateVisualizationItem(Target);
		}
	}
}
