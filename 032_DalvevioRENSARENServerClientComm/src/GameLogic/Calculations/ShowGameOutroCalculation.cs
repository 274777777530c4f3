/*
 * Ends the game with an outro. Applying the result publishes a VictoryEvent on the meta event
 * system, and its visualization registers the game outro item as a skill-end item. The result has
 * no target entity.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class ShowGameOutroCalculation : ASourceCalculation
	{
		public override void ApplyTo(ActivityParameters activityParameters)
		{
			activityParameters.ResultBuilder.AddSourceResult(new ShowGameOutroCalculationResult());
		}
	}

	public class ShowGameOutroCalculationResult: ACalculationResult
	{
		public ShowGameOutroCalculationResult(): base(null)
		{ }

		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{

			// The publisher is disposed as soon as its one event is published.
			using(var playerIntentPublisher = new EventPublisher(gameworldInstance.MetaSystemsContext.EventSystem))
			{
				var victoryEvent = new VictoryEvent();
				playerIntentPublisher.PublishEvent(victoryEvent);
			}
			return ControlFlowResult.Continue;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			// The outro item is registered with the factory instead of being returned, hence the
			// null.
			visualizationItemFactory.AddSkillEndItem(visualizationItemFactory.CreateGameOutroVisualizationItem());
			return null;

		}
	}
}
