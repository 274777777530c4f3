/*
 * Places a marker prefab on the target cell of the active skill, taking the prefab name from the
 * skill's TargetPositionMarker visualization flag. Highlight clears on blocked cells. With a skill
 * set, it can move the marker to the end of the evaluated movement path before handing the cell to
 * the base class. The marker object is rebuilt only when none exists or the marker name differs
 * from mCurrentTargetPositionMarkger, so repeated calls over the same skill reuse one instance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.Selection;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
	public class TargetPositionSkillHighlighter : APositionHighlighter
	{
		/// <summary>
		/// Prefab name of the current mVisualizationObject, compared on every Highlight call to
		/// decide whether the marker must be recreated.
		/// </summary>
		private string mCurrentTargetPositionMarkger = "";

		/// <summary>
		/// The base class gets no setup, because the marker prefab is chosen per skill inside
		/// Highlight.
		/// </summary>
		public TargetPositionSkillHighlighter(IPrefabFactory prefabFactory, IActiveEntity activeEntity)
			: base(prefabFactory, activeEntity, null)
		{
		}

		/// <summary>
		/// Highlighting is suppressed when there is no evaluation result, or when the active skill
		/// names no marker (null or empty string).
		/// </summary>
		protected override bool SuppressHighlighting(IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult)
		{
			if (activityEvaluationResult != null)
			{
				return string.IsNullOrEmpty(mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.TargetPositionMarker);
			}
			return true;
		}

		public override bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult)
		{
			// A blocked on-grid cell clears the marker before any skill checks run; off-grid
			// positions skip this test.
			if (grid.IsPositionOnGrid(cellPosition) && grid[cellPosition].IsBlocked)
			{
				Clear();
				return false;
			}
			if (mActiveEntity.ActiveSkill?.Skill == null)
			{
				if (!base.Highlight(grid, cellPosition, activityEvaluationResult))
				{
					if (mVisualizationObject != null)
					{
						Object.Destroy(mVisualizationObject);
					}
					return false;
				}
				if (mVisualizationObject == null || mCurrentTargetPositionMarkger != mActiveEntity.ActiveSkill?.Skill?.Activity.VisualizationFlags.TargetPositionMarker)
				{
					mCurrentTargetPositionMarkger = mActiveEntity.ActiveSkill?.Skill?.Activity.VisualizationFlags.TargetPositionMarker;
					mVisualizationObject = mPrefabFactory.CreateGameObjectFromPrefab(mActiveEntity.ActiveSkill?.Skill?.Activity.VisualizationFlags.TargetPositionMarker);
					return base.Highlight(grid, cellPosition, activityEvaluationResult);
				}
				return true;
			}
			bool drawPathToRootPosition = mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.PathInfo.DrawPathToRootPosition;
			IPathResult result = activityEvaluationResult?.SourceWorkspace.MovementPath;
			// Example: a truncated path of 5 entries moves the marker to entry 4, the last
			// reachable cell, instead of the hovered cell; an untruncated path does the same only
			// when the skill does not draw its path to the root position.
			if (result != null && result.Entries.Length != 0 && (result.Truncated || !drawPathToRootPosition))
			{
				cellPosition = result.Entries[result.Entries.Length - 1].Position;
			}
			// When the base class refuses the cell, the existing marker object is destroyed and
			// false is returned.
			if (!base.Highlight(grid, cellPosition, activityEvaluationResult))
			{
				if (mVisualizationObject != null)
				{
					Object.Destroy(mVisualizationObject);
				}
				return false;
			}
			if (mVisualizationObject == null || mCurrentTargetPositionMarkger != mActiveEntity.ActiveSkill?.Skill?.Activity.VisualizationFlags.TargetPositionMarker)
			{
				// The old instance is destroyed before its replacement is created, so a change of
				// marker name leaves only one marker in the scene.
				if (mVisualizationObject != null)
				{
					Object.Destroy(mVisualizationObject);
				}
				mCurrentTargetPositionMarkger = mActiveEntity.ActiveSkill?.Skill?.Activity.VisualizationFlags.TargetPositionMarker;
				mVisualizationObject = mPrefabFactory.CreateGameObjectFromPrefab(mActiveEntity.ActiveSkill?.Skill?.Activity.VisualizationFlags.TargetPositionMarker);
				// The base Highlight runs again so it works on the newly created object.
				return base.Highlight(grid, cellPosition, activityEvaluationResult);
			}
			return true;
		}
	}
}
