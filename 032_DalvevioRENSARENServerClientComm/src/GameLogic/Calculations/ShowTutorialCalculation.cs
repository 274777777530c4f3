/*
 * Shows a tutorial message and then waits for all players. The identifier is the configured
 * Identifier, or the trigger activity context entry when that is null or empty; that fallback is
 * why the entry is declared as required. Applying the result changes no game state, and all the
 * work happens in its visualization.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class ShowTutorialCalculation : ASourceCalculation
	{
		/// <summary>
		/// A non-empty value takes precedence over the context entry.
		/// </summary>
		public string Identifier { get; set; }

		[FullSerializer.fsIgnore]
		public override IEnumerable<string> RequiredContextEntries
		{
			get
			{
				yield return ContextEntries.TutorialIdentifier;
			}
		}

		[UsedImplicitly]
		public ShowTutorialCalculation()
		{ }

		public override void ApplyTo(ActivityParameters activityContext)
		{
			var tutorialIdentifier = Identifier;

			if (string.IsNullOrEmpty(Identifier))
			{
				tutorialIdentifier = activityContext.SourceWorkspace.TriggerActivityContext
					.GetString(ContextEntries.TutorialIdentifier);
			}

			activityContext.ResultBuilder.AddSourceResult(new ShowTutorialCalculationResult(tutorialIdentifier));
		}
	}

	public class ShowTutorialCalculationResult : ACalculationResult
	{
		private readonly string mTutorialIdentifier;

		/// <summary>
		/// The result is not tied to any entity, so the base gets no target.
		/// </summary>
		public ShowTutorialCalculationResult(string tutorialIdentifier) : base(null)
		{
			mTutorialIdentifier = tutorialIdentifier;
		}

		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			return ControlFlowResult.Continue;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{

			// The message item is placed before the wait-for-all-players item in the queue.
			return new VisualizationQueue("")
			{
				visualizationItemFactory.CreateTutorialMessageVisualizationItem(mTutorialIdentifier),
				visualizationItemFactory.CreateWaitForAllPlayer(),
			};
		}
	}
}
