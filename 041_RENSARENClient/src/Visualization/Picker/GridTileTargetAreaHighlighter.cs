/*
 * Places pooled tile markers on the walkable cells of the active skill's target area, driven by
 * the last mouse-position evaluation. Highlight reuses GameObjects from mCreatedPrefabs by index
 * and creates new ones only when the pool runs short. Clear deactivates the whole pool without
 * destroying it, so the objects persist across calls.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Picker.Highlighting;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker {
	/// <summary>
	/// Marks every cell of the active skill's target area with a pooled tile prefab, skipping cells
	/// that are not walkable.
	/// </summary>
	public class GridTileTargetAreaHighlighter : IPositionHighlighter {
		private static readonly TileHighlighterSetup sTilePrefab =
			new TileHighlighterSetup("GUI/Missiongameplay/GridTileHighlighter", string.Empty);

		private readonly IPrefabFactory mPrefabFactory;
		/// <summary>
		/// Pool of marker objects. It grows but never shrinks, and its entries are reused in index
		/// order on each Highlight call.
		/// </summary>
		private readonly List<GameObject> mCreatedPrefabs = new List<GameObject>();
		private readonly IActiveEntity mActiveEntity;

		public GridTileTargetAreaHighlighter(IPrefabFactory prefabFactory, IActiveEntity activeEntity) {
			mPrefabFactory = prefabFactory;
			mActiveEntity = activeEntity;
		}

		public bool Highlight(IRuntimeGrid grid,
		                      IntVector2D cellPosition,
		                      ActivityEvaluationResult activityEvaluationResult) {
			ActivityEvaluationResult activityResult = mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult ?? mActiveEntity.ActiveSkill.EvaluateTargetPosition(cellPosition, null);

			if (SuppressHighlighting()) {
				return false;
			}

			IEnumerable<IntVector2D> coordinates = activityResult.TargetArea.ReachableCells;

			// Counts the markers placed so far, which is also the next pool index. For reachable
			// cells A, B, C with B not walkable, markers go to pool slots 0 and 1. Pool entries at
			// or beyond the final count keep their previous active state; only Clear hides them.
			int createIndex = 0;
			foreach (IntVector2D coordinate in coordinates) {
				IGridCoordinateMapper mapper = grid;

				// Non-walkable cells get no marker and do not use up a pool slot.
				if (!(grid[coordinate].GameGridCell.Walkability == CellWalkableType.NotWalkable)) {
					GameObject gameObject;
					if (createIndex < mCreatedPrefabs.Count) {
						gameObject = mCreatedPrefabs[createIndex];
					}
					else {
						gameObject = mPrefabFactory.CreateGameObjectFromPrefab(sTilePrefab.Prefab);
						mCreatedPrefabs.Add(gameObject);
					}

					// World x/z comes from the grid mapping and height from the cell. The marker
					// is tilted so its up axis follows the cell's normal on slopes.
					Vector3 position = mapper.MapToWorldCoordinates(coordinate).ToVector3();
					position.y = grid[coordinate].Height;
					gameObject.transform.position = position;
					gameObject.transform.localRotation =
						Quaternion.FromToRotation(Vector3.up, grid[coordinate].Normal.ToVector3());
					gameObject.SetActive(true);
					createIndex++;
				}
			}

			// Returns true even when no cell was walkable and nothing was placed.
			return true;
		}

		public void Clear() {
			foreach (GameObject createdPrefab in mCreatedPrefabs) {
				createdPrefab.SetActive(false);
			}
		}

		public void Initialize(ISelection selection) {
			// needed for interface conformity
		}

		public void Dispose() {
			// needed for interface conformity
		}

		/// <summary>
		/// Highlighting is suppressed when no skill is active, or when the last mouse evaluation is
		/// missing or failed. It is also suppressed when the skill does not visualize its area of
		/// effect as tiles.
		/// </summary>
		private bool SuppressHighlighting() {
			if (mActiveEntity.ActiveSkill.Skill == null
			    || mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult == null
			    || !mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult.SkillWasSuccessful) {
				return true;
			}

			return mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.AreaOfEffect !=
			       Dalvevio.RENSAREN.ServerClientCommons.GameLogic.AreaOfEffectVisualization.Tiles;
		}
	}
}
