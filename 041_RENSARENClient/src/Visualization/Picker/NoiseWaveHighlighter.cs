/*
 * Visualizes the local noise an activity would make. For each local noise entry in an activity
 * evaluation, it places a pooled ground projector scaled to the noise range. It also collects the
 * visible, living agents that would hear the noise. Update, called per frame through
 * IUpdatableSystem, animates an expanding wave on each active marker and tints the collected
 * agents' skinned meshes by how close the wave front is to them. Clear hides the markers and
 * resets the tints; Dispose destroys the markers and unregisters from the update dispatcher.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker.Highlighting;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker {
	public class NoiseWaveHighlighter : IPositionHighlighter, IUpdatableSystem {
		/// <summary>
		/// Pooled marker state. Material comes from Renderer.material, which in Unity gives each
		/// renderer its own material instance, so cone values set on one marker do not reach the
		/// others. ElapsedTime drives the wave and is kept when a marker is reused.
		/// </summary>
		private class NoiseMarker {
			public GameObject GameObject;
			public Material Material;
			public NoiseInfo NoiseInfo;
			public float ElapsedTime;
		}

		/// <summary>
		/// Seconds of wave per unit of noise range, so a range of 5 gives a 1 second wave.
		/// </summary>
		private const float DURATION_PER_CELL = 0.2f;
		private const float WAVE_WIDTH = 0.5f;
		private const float HIGHLIGHT_RANGE = 1.5f;
		private const float WAVE_MIN_ITERATION_DURATION = 2f;

		private static readonly TileHighlighterSetup sTilePrefab = new TileHighlighterSetup("Prefabs/Map/SoundWaveGroundAreaProjector", 
			string.Empty);

		/// <summary>
		/// The last evaluation shown. Highlight skips all work when handed the same instance again,
		/// and Clear resets this to null so the next call rebuilds.
		/// </summary>
		private ActivityEvaluationResult mEvaluationResult;
		private readonly List<NoiseMarker> mMarker = new List<NoiseMarker>();
		private readonly IPrefabFactory mPrefabFactory;
		private readonly IActiveEntity mActiveEntity;
		private readonly TeamInfoComponent mTeamInfoComponent;
		private readonly List<FieldOfViewComponent> mActiveTeamFieldOfViews = new List<FieldOfViewComponent>();

		private readonly IUpdateDispatcher mUpdateDispatcher;

		private readonly IGameworldInstance mGameworldInstance;
		private readonly IVisualEntityRegistry mVisualEntityRegistry;
		/// <summary>
		/// Agents currently tinted. Their _HighlightColor is zeroed before the set is emptied,
		/// which both Clear and HighlightEntities do.
		/// </summary>
		private readonly HashSet<Entity> mAffectedEntities = new HashSet<Entity>();

		public NoiseWaveHighlighter(IPrefabFactory prefabFactory,
		                            IActiveEntity activeEntity,
		                            IUpdateDispatcher updateDispatcher,
		                            IGameworldInstance gameworldInstance,
		                            IVisualEntityRegistry visualEntityRegistry) {
			mPrefabFactory = prefabFactory;
			mActiveEntity = activeEntity;
			mUpdateDispatcher = updateDispatcher;
			mGameworldInstance = gameworldInstance;
			mVisualEntityRegistry = visualEntityRegistry;
			mTeamInfoComponent = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
		}

		public bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult) {
			if (mEvaluationResult == activityEvaluationResult) {
				return true;
			}

			mEvaluationResult = activityEvaluationResult;

			if (SuppressHighlighting(cellPosition, activityEvaluationResult)) {
				Clear();
				return false;
			}

			// Only Local noise is shown. When that key is missing, everything is cleared yet true
			// is returned; an empty list clears and returns false.
			if (activityEvaluationResult.NoiseInformation.TryGetValue(NoiseType.Local, out List<NoiseInfo> noiseInfosList)) {
				if (noiseInfosList.Count == 0) {
					Clear();
					return false;
				}

				for (int i = 0; i < activityEvaluationResult.NoiseInformation[NoiseType.Local].Count; i++) {
					NoiseInfo noiseInfo = noiseInfosList[i];
					NoiseMarker marker;
					if (i >= mMarker.Count) {
						GameObject tileObject = CreateObject();

						marker = new NoiseMarker() {
							GameObject = tileObject,
							NoiseInfo = noiseInfo,
							Material = tileObject.GetComponent<Renderer>().material
						};
						mMarker.Add(marker);
					}
					else {
						marker = mMarker[i];
						marker.NoiseInfo = noiseInfo;
					}

					// Scale x/z is the diameter, twice the range, and y is twice that again, so a
					// range of 3 gives (6, 12, 6).
					float noiseRange = marker.NoiseInfo.NoiseRange * 2;
					marker.GameObject.transform.localScale = new Vector3(noiseRange, noiseRange * 2, noiseRange);

					IntVector2D pos = marker.NoiseInfo.Position;
					Vector3 position = grid.MapToWorldCoordinates(pos).ToVector3();
					position.y = grid[pos].Height;
					marker.GameObject.transform.position = position;

					// The cone is centred on the marker's own world position, and its angle is a
					// full circle given in radians.
					marker.Material.SetVector("_ConePosition", position);
					marker.Material.SetFloat("_ConeAngle", 360 * Mathf.Deg2Rad);
					marker.Material.SetVector("_ConeDirection", Vector3.right);

					marker.GameObject.SetActive(true);

					// HighlightEntities resets mAffectedEntities on every call, so after the loop
					// the set holds only the hearers of the last noise entry.
					HighlightEntities(noiseInfo.Position, noiseInfo.NoiseRange);
				}

				// Pool markers beyond the current noise count are hidden but kept for reuse.
				if (noiseInfosList.Count < mMarker.Count) {
					for (int i = noiseInfosList.Count; i < mMarker.Count; i++) {
						mMarker[i].GameObject.SetActive(false);
					}
				}
			}
			else {
				Clear();
			}

			return true;
		}

		/// <summary>
		/// Destroys the markers instead of hiding them and empties the pool. Agent tints and
		/// mAffectedEntities are left as they are.
		/// </summary>
		public void Dispose() {
			foreach (NoiseMarker noiseMarker in mMarker) {
				Object.Destroy(noiseMarker.GameObject);
			}
			mMarker.Clear();

			mUpdateDispatcher.Unregister(this);
		}

		public void Clear() {
			mEvaluationResult = null;
			foreach (NoiseMarker noiseMarker in mMarker) {
				noiseMarker.GameObject.SetActive(false);
			}

			// Tints are reset before the entities are forgotten. Entities no longer in the visual
			// registry are skipped.
			foreach (Entity entity in mAffectedEntities) {
				if (mVisualEntityRegistry.TryGet(
					entity.Id, out IVisualEntity visualEntity)) {
					SkinnedMeshRenderer skinnedMeshRenderer = visualEntity.CharacterController.GameObject.GetComponentInChildren<SkinnedMeshRenderer>();
					if (skinnedMeshRenderer != null) {
						skinnedMeshRenderer.material.SetColor("_HighlightColor", Vector4.zero);
					}
				}
			}

			mAffectedEntities.Clear();
		}

		public void Initialize(ISelection selection) {
			// needed for interface conformity
		}

		public void Update(IDeltaTime delta) {
			foreach (NoiseMarker noiseMarker in mMarker) {
				if (noiseMarker.GameObject.activeSelf) {
					noiseMarker.ElapsedTime += delta.ScaledDeltaTime;

					float waveDuration = DURATION_PER_CELL * noiseMarker.NoiseInfo.NoiseRange;

					// The wave loops: ElapsedTime restarts once it exceeds both the wave duration
					// and 2 seconds. With range 5 the duration is 1 s, so the front is at 5 units
					// after 1 s and at 10 units, twice the range, at 2 s, and then restarts.
					if (noiseMarker.ElapsedTime > waveDuration && noiseMarker.ElapsedTime > 2f) {
						noiseMarker.ElapsedTime = 0;
					}

					noiseMarker.Material.SetFloat("_ConeMinRange", 0f);
					noiseMarker.Material.SetFloat("_ConeMaxRange", noiseMarker.NoiseInfo.NoiseRange);

					float waveTimePercentage = noiseMarker.ElapsedTime / waveDuration;

					// Mathf.Lerp clamps its factor to 0..1, so the front holds at twice the range
					// until the reset.
					float distanceToMove = Mathf.Lerp(0f, noiseMarker.NoiseInfo.NoiseRange * 2, waveTimePercentage/2f);
					foreach (Entity entity in mAffectedEntities) {
						if (mVisualEntityRegistry.TryGet(
							entity.Id, out IVisualEntity visualEntity)) {
							GameObject entityObject = visualEntity.CharacterController.GameObject;
							SkinnedMeshRenderer skinnedMeshRenderer = entityObject.GetComponentInChildren<SkinnedMeshRenderer>();
							if (skinnedMeshRenderer != null) {
								float waveDistance = Mathf.Abs((noiseMarker.GameObject.transform.position -
								                                         entityObject.transform.position).magnitude - distanceToMove);
								// Alpha is Lerp(0, 0.5, 1.5 - gap), clamped. A gap of 0.5 or less
								// gives 0.5, a gap of 1.0 gives 0.25, and 1.5 or more gives 0.
								// With several active markers, the last one in the list sets each
								// agent's colour for the frame.
								float normaliseDistance = Mathf.Lerp(0f, WAVE_WIDTH, (HIGHLIGHT_RANGE - waveDistance));
								Color highlightColor = ColorManager.Get(ColorManager.Scheme.EntityHighlightColor);
								highlightColor.a = normaliseDistance;
								skinnedMeshRenderer.material.SetColor("_HighlightColor", highlightColor);
							}
						}
					}
				}
			}
		}

		private GameObject CreateObject() {
			return mPrefabFactory.CreateGameObjectFromPrefab(sTilePrefab.Prefab);
		}

		private void HighlightEntities(IntVector2D noisePosition, int noiseRadius) {
			UpdateActiveFieldOfViews();

			// Candidates are agents visible to any field of view of the active entity's team that
			// can detect or hear and have a position. They must be neither dead nor unconscious,
			// and must not be the active entity itself. An agent seen by several members can
			// appear more than once; the HashSet absorbs that.
			List<Entity> detectableAgents = mActiveTeamFieldOfViews
				.SelectMany(fieldOfView => fieldOfView.VisibleAgents, (fieldOfView, entity) => new {fieldOfView, entity})
				.Where(a => (a.entity.HasComponent<DetectionComponent>() || a.entity.HasComponent<HearingComponent>())
				            && a.entity.HasComponent<IPositionComponent>()
				            && !a.entity.IsAgentDead()
				            && !a.entity.IsAgentUnconscious()
				            && mActiveEntity.Entity != a.entity
				).Select(a => a.entity).ToList();

			INoiseSystem noiseSystem = mGameworldInstance.NoiseSystem;
			// Previous tints are zeroed first, so agents that no longer hear the noise lose their
			// highlight.
			foreach (Entity entity in mAffectedEntities) {
				if (mVisualEntityRegistry.TryGet(entity.Id, out IVisualEntity visualEntity)) {
					SkinnedMeshRenderer skinnedMeshRenderer = visualEntity.CharacterController.GameObject.GetComponentInChildren<SkinnedMeshRenderer>();
					if (skinnedMeshRenderer != null) {
						skinnedMeshRenderer.material.SetColor("_HighlightColor", Vector4.zero);
					}
				}
			}
			mAffectedEntities.Clear();
			// Only agents with a HearingComponent that the noise system says hear this position
			// and radius are kept. Detection-only agents are dropped here.
			foreach (Entity detectableAgent in detectableAgents) {
				if (detectableAgent.HasComponent<HearingComponent>() &&
				    noiseSystem.DoesEntityHear(detectableAgent, noisePosition, NoiseType.Local, noiseRadius)) {
					if (!mAffectedEntities.Contains(detectableAgent)) {
						mAffectedEntities.Add(detectableAgent);
					}
				}
			}
		}

		private void UpdateActiveFieldOfViews() {
			mActiveTeamFieldOfViews.Clear();

			// Without a team, the list stays empty and no agent gets highlighted.
			if (!mActiveEntity.Entity.TryGetComponent(out TeamComponent teamComponent)) {
				return;
			}

			foreach (Entity entity in teamComponent.Team.Members) {
				if (entity.TryGetComponent(out FieldOfViewComponent fieldOfViewComponent)) {
					mActiveTeamFieldOfViews.Add(fieldOfViewComponent);
				}
			}
		}
		
		/// <summary>
		/// Suppressed when no skill is active or the last mouse evaluation is missing or
		/// unsuccessful. Unlike the tile area highlighter, no visualization flag is checked.
		/// </summary>
		protected bool SuppressHighlighting(IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult) {
			if (mActiveEntity.ActiveSkill.Skill == null
			    || mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult == null
			    || !mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult.SkillWasSuccessful) {
				return true;
			}

			return false;
		}
	}
}
