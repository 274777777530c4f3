using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	/// <summary>
	/// Runs the examine trigger script of the examined entity, with the examining character as
	/// source and the examined entity as target. An entity without an examine definition runs
	/// nothing.
	/// </summary>
	public class ExamineTriggerScriptCalculationResult : ACalculationResult
	{
		private readonly Entity mSource;
		private IVisualizationItem mVisualization;

		public ExamineTriggerScriptCalculationResult(Entity source, Entity target) : base(target)
		{
			mSource = source;
		}

		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			if (Target.TryGetComponent(out ExamineDefinitionComponent examineDefinitionComponent))
			{
				// Only what the script produces is collected, so it plays as this result's
				// visualization.
				using (var collector = new VisualizationItemCollector(gameworldInstance))
				{
					gameworldInstance.ActivitySystem.RunTriggerActivities(examineDefinitionComponent.OnExamineTriggerScript, mSource, Target);
					mVisualization = collector.FetchVisualizationQueue();
				}
			}

			return ControlFlowResult.Continue;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			return mVisualization;
		}
	}
}
