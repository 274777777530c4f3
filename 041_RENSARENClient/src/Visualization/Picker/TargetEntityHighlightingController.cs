/*
 * Each update evaluates the active skill against the pointer target and hands the visual entities
 * of all reached targets to the highlighter. When highlighting is suppressed, screenshot mode is
 * on, or the evaluation is missing or unsuccessful, both the entity highlighter and the target
 * area outline are cleared instead. Pause and Resume also switch whether the highlighter may
 * highlight the active entity, before delegating to the base class.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons;
using System.Linq;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
	public class TargetEntityHighlightingController : ASkillHighlightingController, IScreenshotModeAware
	{
		private readonly ITargetEntityHighlighter mHighlighter;

		private readonly IOutlineVisualizer mTargetAreaVisualizer;

		private readonly IVisualEntityRegistry mVisualEntityRegistry;

		/// <summary>
		/// Flipped by ToggleScreenshotMode; while true no evaluation runs, so every update clears
		/// all highlights.
		/// </summary>
		public bool InScreenshotMode { get; private set; }

		public TargetEntityHighlightingController(IVisualEntityRegistry visualEntityRegistry, IPointerTracker pointerTracker, IActiveEntity activeEntity, ITargetEntityHighlighter highlighter, IOutlineVisualizer targetAreaVisualizer)
			: base(activeEntity, pointerTracker)
		{
			mVisualEntityRegistry = visualEntityRegistry;
			mHighlighter = highlighter;
			mTargetAreaVisualizer = targetAreaVisualizer;
		}

		public void ToggleScreenshotMode()
		{
			InScreenshotMode = !InScreenshotMode;
		}

		public override void Pause()
		{
			mHighlighter.SetCanHighlightActiveEntity(canHighlight: false);
			base.Pause();
		}

		public override void Resume()
		{
			mHighlighter.SetCanHighlightActiveEntity(canHighlight: true);
			base.Resume();
		}

		protected override void Update()
		{
			CalculateTargetEntites();
		}

		private void CalculateTargetEntites()
		{
			ActivityEvaluationResult activityEvaluationResult = null;
			if (!SuppressHighlighting() && !InScreenshotMode)
			{
				activityEvaluationResult = EvaluateTarget();
			}
			if (activityEvaluationResult == null || !activityEvaluationResult.SkillWasSuccessful)
			{
				mHighlighter.Clear();
				mTargetAreaVisualizer.Clear();
				return;
			}
			// Only target workspaces whose entity id has a registered visual entity are
			// highlighted; the rest are dropped without notice.
			HighlightedEntity[] highlightedEntities = (from workspace in activityEvaluationResult.TargetWorkspaces
				where mVisualEntityRegistry.Exists(workspace.Key.Id)
				select new HighlightedEntity(mVisualEntityRegistry.Get<IGenericVisualEntity>(workspace.Key.Id))).ToArray();
			mHighlighter.Highlight(highlightedEntities);
		}
	}
}
