/*
 * Reads the player id from the source workspace's trigger activity context and stores it, together
 * with the entity, in a result object. In the logic phase the result writes that id into the
 * target's ControlComponent. In the visualization phase it builds a queue of three items: floating
 * text over the target, a switch to a valid merc, and an update of whether the character can be
 * controlled by the player. The two phases share only the stored target and id.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ChangeEntityControllComponentPlayerIdCalculation : ASharedEntityCalculation
	{
		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			// The id is read once, when the result is generated. Later changes to the context do
			// not reach this result, because the int is copied into it.
			var playerId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.PlayerId);
			return new ChangeEntityControllComponentPlayerIdCalculationResult(entity, playerId);
		}
	}

	class ChangeEntityControllComponentPlayerIdCalculationResult : ACalculationResult
	{
		private readonly int mPlayerId;

		public ChangeEntityControllComponentPlayerIdCalculationResult(Entity entity, int playerId) : base(entity)
		{
			mPlayerId = playerId;
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			// A target without a ControlComponent is left unchanged, and the method still returns
			// Continue.
			if (Target.TryGetComponent(out ControlComponent controlComponent))
			{
				controlComponent.PlayerId = mPlayerId;
			}

			return LogicStateResult.Continue;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			// The three items are enqueued in this order. The floating text is the translation of
			// the "Misc.PlayerControlChanged" key.
			var queue = new VisualizationQueue("");

			queue.Enqueue(visualizationItemFactory.CreateFloatingTextVisualizationItem(Target, LocalizationManager.Translate("Misc.PlayerControlChanged"), "Default", true));
			queue.Enqueue(visualizationItemFactory.CreateSwitchToValidMercVisualizationItem());
			queue.Enqueue(visualizationItemFactory.CreateUpdateCharacterControllableByPlayerVisualizationItem(Target));

			return queue;
		}
	}
}
