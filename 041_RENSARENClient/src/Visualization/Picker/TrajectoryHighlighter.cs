/*
 * Draws the active skill's trajectory as a chain of marker objects under the trajectory prefab.
 * Without a bounce, it draws one ballistic arc. With a successful bounce, it first draws the arc
 * to the bounce point, then a quadratic Bezier hop from there to the end cell, continuing the
 * marker numbering. Markers beyond the count drawn in this call are deactivated.
 * mTrajectoryElements keeps them for reuse, so new objects are created only when the chain grows.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.Selection;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
	public class TrajectoryHighlighter : Highlighting.APositionHighlighter
	{
		private const float TRAJECTORY_STEPS = 0.5f;

		private const string TRAJECTORY_ELEMENT_PREFAB = "Prefabs/Map/TrajectoryElement";

		private static readonly TileHighlighterSetup sTrajectoryPrefab = new TileHighlighterSetup("Prefabs/Map/Trajectory", string.Empty);

		/// <summary>
		/// Marker pool indexed by order along the path; SetTrajectoryElement grows it, it never
		/// shrinks, and surplus entries are only deactivated.
		/// </summary>
		private List<GameObject> mTrajectoryElements = new List<GameObject>();

		public TrajectoryHighlighter(IPrefabFactory prefabFactory, IActiveEntity activeEntity)
			: base(prefabFactory, activeEntity, sTrajectoryPrefab)
		{
		}

		public override bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult)
		{
			if (SuppressHighlighting(cellPosition, activityEvaluationResult))
			{
				return false;
			}
			Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory.TrajectoryResult trajectoryResult = activityEvaluationResult?.SourceWorkspace.TrajectoryResult;
			if (trajectoryResult != null && trajectoryResult.WasSuccessfull)
			{
				int drawnElements;
				if (trajectoryResult.BounceTrajectory != null && trajectoryResult.BounceTrajectory.WasSuccessfull)
				{
					int alreadyAddedElements = DrawCurve(trajectoryResult.BounceTrajectory);
					drawnElements = DrawBounceCurve(trajectoryResult, alreadyAddedElements);
				}
				else
				{
					drawnElements = DrawCurve(trajectoryResult);
				}
				for (int i = drawnElements; i < mTrajectoryElements.Count; i++)
				{
					mTrajectoryElements[i].gameObject.SetActive(value: false);
				}
			}
			else
			{
				// Without a successful trajectory the whole trajectory object is hidden, yet true
				// is still returned.
				mVisualizationObject.SetActive(value: false);
			}
			return true;
		}

		private int DrawBounceCurve(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory.TrajectoryResult trajectoryResult, int alreadyAddedElements)
		{
			Vector3D endPosition = trajectoryResult.BounceTrajectory.EndPosition;
			Vector3D endCellPosition = trajectoryResult.EndCellPosition;
			// Horizontal distance from the bounce landing point to the end cell, ignoring height.
			float groundDistance = (new Vector3(endCellPosition.X, 0f, endCellPosition.Z) - new Vector3(endPosition.X, 0f, endPosition.Z)).magnitude;
			float bounceDistance = groundDistance / 2f;
			Vector3D groundOffset = new Vector3D(endCellPosition.X, 0f, endCellPosition.Z) - new Vector3D(endPosition.X, 0f, endPosition.Z);
			Vector3D direction = groundOffset.Normalize();
			float angleOfImpact = trajectoryResult.BounceTrajectory.AngleOfImpact;
			// Peak height is half the ground distance times the tangent of the impact angle
			// (degrees converted to radians) times 2, clamped to 0..1. Example: ground distance 2,
			// angle 45 degrees gives 1 * 1 * 2 = 2, clamped to 1, so the control point sits at the
			// horizontal midpoint raised by 1.
			float y = Mathf.Clamp01(bounceDistance * Mathf.Tan(angleOfImpact * ((float)System.Math.PI / 180f)) * 2f);
			Vector3D peakOffset = new Vector3D(0f, y, 0f);
			Vector3D intermediatePoint = endPosition + bounceDistance * direction + peakOffset;
			// Steps 0 through 7 place eight markers at equal ground spacing, with t running 0,
			// 1/7, ... 1 from landing point to end cell.
			int lastStep = 7;
			int stepIndex = 0;
			float step = groundDistance / lastStep;
			while (stepIndex <= lastStep)
			{
				float distanceAlong = step * stepIndex;
				float t = distanceAlong / groundDistance;
				Vector3D pos = Interpolation.BezierPoint(endPosition, intermediatePoint, endCellPosition, t);
				int index = alreadyAddedElements + stepIndex;
				SetTrajectoryElement(index, pos);
				stepIndex++;
			}
			// Returns the next free index, alreadyAddedElements + 8.
			return alreadyAddedElements + stepIndex;
		}

		private int DrawCurve(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory.TrajectoryResult trajectoryResult)
		{
			Vector3D startPosition = trajectoryResult.StartPosition;
			Vector3D endCellPosition = trajectoryResult.EndCellPosition;
			float groundDistance = (new Vector3(endCellPosition.X, 0f, endCellPosition.Z) - new Vector3(startPosition.X, 0f, startPosition.Z)).magnitude;
			Vector3D direction = new Vector3D(endCellPosition.X, 0f, endCellPosition.Z) - new Vector3D(startPosition.X, 0f, startPosition.Z);
			direction = direction.Normalize();
			int markerCount = 0;
			// The arc is sampled every 0.05 units of horizontal distance, up to and including the
			// end cell distance.
			float sampleStep = 1f * 0.05f;
			float sampleDistance = 0f;
			float pathLength = 0f;
			Vector3D previousPosition = startPosition;
			while (sampleDistance <= groundDistance)
			{
				Vector3D posAt = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory.TrajectoryUtility.GetPosAt(startPosition, direction, trajectoryResult.Speed, trajectoryResult.Angle, sampleDistance);
				// Marker k is placed at the first sample where the accumulated length exceeds k *
				// 0.25 (marker 0 above 0, marker 1 above 0.25, marker 2 above 0.5). The length is
				// updated after this check, and at most one marker is placed per sample.
				if (pathLength > markerCount * 0.5f * 0.5f)
				{
					SetTrajectoryElement(markerCount, posAt);
					markerCount++;
				}
				sampleDistance += sampleStep;
				pathLength += (posAt - previousPosition).Abs();
				previousPosition = posAt;
			}
			// Re-enables the parent in case an earlier call hid it.
			mVisualizationObject.SetActive(value: true);
			return markerCount;
		}

		private void SetTrajectoryElement(int index, Vector3D newPos)
		{
			// A position with NaN X is skipped; the caller still counts that index, so that pool
			// slot keeps its previous position and active state.
			if (!float.IsNaN(newPos.X))
			{
				GameObject gameObject;
				if (index < mTrajectoryElements.Count)
				{
					gameObject = mTrajectoryElements[index];
				}
				else
				{
					gameObject = mPrefabFactory.CreateGameObjectFromPrefab(TRAJECTORY_ELEMENT_PREFAB);
					// New markers are parented to the trajectory object without keeping world
					// position; the world position is set right after.
					gameObject.transform.SetParent(mVisualizationObject.transform, worldPositionStays: false);
					mTrajectoryElements.Add(gameObject);
				}
				gameObject.transform.position = VectorExtensions.ToVector3(newPos);
				gameObject.gameObject.SetActive(value: true);
			}
		}

		/// <summary>
		/// Does not suppress for skills that are neither AoE nor position skills, or when
		/// ShowTrajectoryLine is off. Otherwise it suppresses when the cached last mouse evaluation
		/// failed, or a fresh evaluation of the cell failed if nothing is cached.
		/// </summary>
		protected override bool SuppressHighlighting(IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult)
		{
			if ((!mActiveEntity.ActiveSkill.IsAoESkill && !mActiveEntity.ActiveSkill.IsPositionSkill) || !mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.ShowTrajectoryLine)
			{
				return false;
			}
			return !(mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult ?? mActiveEntity.ActiveSkill.EvaluateTargetPosition(cellPosition, null)).SkillWasSuccessful;
		}
	}
}
