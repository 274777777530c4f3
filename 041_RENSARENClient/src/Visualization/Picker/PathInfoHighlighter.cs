/*
 * For the movement path of an evaluated activity, marks path cells where a non-allied agent seen
 * by the active entity's team would detect or hear the active entity. It also flags those agents
 * on their character view models. Highlight gathers candidate agents from every team member's
 * field of view and resets their on-path flags. It then tests each path entry against each
 * candidate for line of sight plus detection angle, and for hearing within the noise radius of the
 * path's noise activity. Highlight never removes earlier markers; Clear destroys them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker.Highlighting;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace RENSAREN.Client.Visualization.Picker {
    /// <summary>
    /// Highlights the path of an agent and shows the Sight and Noise
    /// </summary>
    public class PathInfoHighlighter : IPositionHighlighter {
        /// <summary>
        /// Resource path of the marker prefab, which the constructor loads once.
        /// </summary>
        private const string PREFAB_PATH = "Prefabs/Map/PathInfo";
        private const float HEIGHT_OFFSET = 0f;

        private readonly IActiveEntity mActiveEntity;
        /// <summary>
        /// Rebuilt at the start of each Highlight by UpdateActiveFieldOfViews.
        /// </summary>
        private readonly List<FieldOfViewComponent> mActiveTeamFieldOfViews = new List<FieldOfViewComponent>();
        private readonly IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Markers created by Highlight. They remain until Clear destroys them.
        /// </summary>
        private readonly List<GameObject> mInfoObjects = new List<GameObject>();
        private readonly GameObject mPrefab;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly TeamInfoComponent mTeamInfoComponent;

        public PathInfoHighlighter(IGameworldInstance gameworldInstance, IActiveEntity activeEntity, IVisualEntityRegistry visualEntityRegistry) {
            mGameworldInstance = gameworldInstance;
            mTeamInfoComponent = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            mActiveEntity = activeEntity;
            mVisualEntityRegistry = visualEntityRegistry;
            mPrefab = new LocalResourceLoader().LoadResource<GameObject>(PREFAB_PATH);
        }

        public bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult) {
            // The null-conditional makes a missing evaluation result give a null path, which
            // returns false below.
            IPathResult path = activityEvaluationResult?.SourceWorkspace.MovementPath;
            if (path == null || path.IsEmpty() || activityEvaluationResult.SkillWasSuccessful == false) {
                return false;
            }

            bool pathInfoVisible = mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.PathInfo.Enabled;
            ConcealmentComponent concealmentComponentOfActiveEntity;
            // An active entity that has a concealment component but is not in stealth mode gets no
            // path info. An entity without that component continues.
            if (mActiveEntity.Entity.TryGetComponent(out concealmentComponentOfActiveEntity) && !concealmentComponentOfActiveEntity.IsInStealthMode) {
                return false;
            }

            UpdateActiveFieldOfViews();

            // Pairs each field of view with its visible agents and keeps those that can detect or
            // hear, have a position, are alive and conscious, and are not allies. An agent seen by
            // two team members appears twice, but the HashSets below collapse those duplicates.
            List<Entity> allAgents = mActiveTeamFieldOfViews
                .SelectMany(fieldOfView => fieldOfView.VisibleAgents, (fieldOfView, entity) => new {fieldOfView, entity})
                .Where(a => (a.entity.HasComponent<DetectionComponent>() || a.entity.HasComponent<HearingComponent>())
                    && a.entity.HasComponent<IPositionComponent>() && !a.entity.IsAgentDead() && !a.entity.IsAgentUnconscious()
                    && !mTeamInfoComponent.HasTeamRelationshipTo(mActiveEntity.Entity, a.entity, Relationship.AllyRelationship))
                .Select(a => a.entity)
                .ToList();

            // Reset agents on path for visual representation
            foreach (Entity entity in allAgents) {
                // Flags are cleared before recomputation, so an agent that no longer notices the
                // path loses its marker.
                IVisualEntity visualEntity;
                if (mVisualEntityRegistry.TryGet(entity.Id, out visualEntity)) {
                    visualEntity.CharacterViewModel.UpdateSeesEntityOnPath(false);
                    visualEntity.CharacterViewModel.UpdateHearsEntityOnPath(false);
                }
            }

            // Agents that detect the active entity at one or more path cells, gathered over the
            // whole path.
            var concealerWhoDetectsAnyPositionList = new HashSet<Entity>();
            var hearingEntities = new HashSet<Entity>();
            ILineOfSightEvaluator lineOfSightEvaluator = mGameworldInstance.LineOfSightEvaluator;
            IConcealmentSystem concealmentSystem = mGameworldInstance.ConcealmentSystem;
            INoiseSystem noiseSystem = mGameworldInstance.NoiseSystem;

            // Get sample radius for noise
            var calculationRadius = 0;
            // With no noise activity, or no local noise calculation on it, the hearing radius
            // stays 0.
            if (path.Parameters.NoiseActivity != 0) {
                LocalNoiseCalculation calculation = mGameworldInstance.StaticData.Globals.Activities[(ulong)path.Parameters.NoiseActivity].Calculation.RetrieveFirst<LocalNoiseCalculation>();
                if (calculation != null) {
                    calculationRadius = calculation.Radius;
                }
            }
            
            // The source height comes from the active entity's root and is reused for every path
            // entry.
            var sourcePositionParameters = EntityHeight.FromEntityRoot(mActiveEntity.Entity);

            foreach (PathResultEntry pathPosition in path.Entries) {
                var isConcealedRelativeToDetectionSystem = false;
                var isHearingRelative = false;
                foreach (Entity agent in allAgents) {
                    EntitySightParameters targetSightParameters = lineOfSightEvaluator.GetParameters(agent);
                    EntityHeight targetEntityHeight = targetSightParameters.EntityHeight;

                    // Concealment feedback
                    if (agent.HasComponent<DetectionComponent>()) {
                        var targetPosition = new LosEntity(agent.GetAgentGridPosition(), targetEntityHeight);
                        var sourcePosition = new LosEntity(pathPosition.Position, sourcePositionParameters);

                        // Line of sight runs from the agent toward the path cell, using the
                        // agent's view direction, near view range and view angle.
                        var lineOfSightResult = lineOfSightEvaluator.Evaluate(targetPosition, sourcePosition,
                            targetSightParameters.ViewDirection, targetSightParameters.ViewRangeNear, targetSightParameters.ViewAngle);
                        if (lineOfSightResult.IsSatisfied) {
                            // Detection counts when the active entity is not concealed from this
                            // agent at that cell, or when the path cannot be concealed at all. The
                            // agent must also have the sight result inside its active detection
                            // angle.
                            if (!concealmentSystem.IsConcealedAtPosition(mActiveEntity.Entity, pathPosition.Position, agent)
                                || !path.Parameters.CanBeConcealed) {
                                if (mGameworldInstance.DetectionSystem.IsInActiveDetectionAngle(agent, lineOfSightResult)) {
                                    isConcealedRelativeToDetectionSystem = true;
                                    if (concealerWhoDetectsAnyPositionList.Contains(agent) == false) {
                                        concealerWhoDetectsAnyPositionList.Add(agent);
                                    }
                                }
                            }
                        }
                    }

                    // Hearing feedback
                    if (agent.HasComponent<HearingComponent>() && noiseSystem.DoesEntityHear(agent, pathPosition.Position, NoiseType.Local, calculationRadius)) {
                        isHearingRelative = true;
                        if (hearingEntities.Contains(agent) == false) {
                            hearingEntities.Add(agent);
                        }
                    }
                }

                // Only cells with detection or hearing feedback get a marker, and each marker is a
                // new instance.
                if (isConcealedRelativeToDetectionSystem || isHearingRelative) {
                    GameObject prefab = UnityEngine.Object.Instantiate(mPrefab);
                    IRuntimeGridCell gridCell = mGameworldInstance.RuntimeGrid[pathPosition.Position];
                    Vector2D worldPosition = mGameworldInstance.RuntimeGrid.MapToWorldCoordinates(pathPosition.Position);
                    prefab.transform.position = new Vector3(worldPosition.X, gridCell.Height + HEIGHT_OFFSET, worldPosition.Y);
                    if (!isConcealedRelativeToDetectionSystem) {
                        // The ConcealmentBreaks child is hidden on cells where no agent detects
                        // the entity.
                        prefab.transform.FindChild("ConcealmentBreaks").gameObject.SetActive(false);
                    }

                    // Both sets accumulate over the entries processed so far. Suppose agent A
                    // hears at cell 1 and later detects at cell 3. At cell 1, A counts as a hearer
                    // that does not detect, so HeardBy is shown. From cell 3 on, A is excluded
                    // from this difference.
                    IEnumerable<Entity> isConcealedNoVisual = hearingEntities.Except(concealerWhoDetectsAnyPositionList);
                    if (!isHearingRelative || !isConcealedNoVisual.Any()) {
                        prefab.transform.FindChild("HeardBy").gameObject.SetActive(false);
                    }
                    mInfoObjects.Add(prefab);
                }
            }

            // Update agents on path for visual presentation
            foreach (Entity entity in concealerWhoDetectsAnyPositionList) {
                IVisualEntity visualEntity;
                if (mVisualEntityRegistry.TryGet(entity.Id, out visualEntity)) {
                    visualEntity.CharacterViewModel.UpdateSeesEntityOnPath(true);
                }
            }

            // Hearers are flagged even if they also detect, unlike the HeardBy marker logic above.
            foreach (Entity entity in hearingEntities) {
                IVisualEntity visualEntity;
                if (mVisualEntityRegistry.TryGet(entity.Id, out visualEntity)) {
                    visualEntity.CharacterViewModel.UpdateHearsEntityOnPath(true);
                }
            }

            return true;
        }

        public void Clear() {
            foreach (GameObject prefab in mInfoObjects) {
                UnityEngine.Object.Destroy(prefab);
            }
            mInfoObjects.Clear();
        }

        public void Initialize(ISelection selection) {
            // ignore
        }

        /// <summary>
        /// Without a TeamComponent the list stays empty, so no agents are checked, yet Highlight
        /// still returns true.
        /// </summary>
        private void UpdateActiveFieldOfViews() {
            mActiveTeamFieldOfViews.Clear();
            TeamComponent teamComponent;
            if (!mActiveEntity.Entity.TryGetComponent(out teamComponent)) {
                return;
            }

            foreach (Entity teamMember in teamComponent.Team.Members) {
                FieldOfViewComponent fieldOfView;
                if (teamMember.TryGetComponent(out fieldOfView)) {
                    mActiveTeamFieldOfViews.Add(fieldOfView);
                }
            }
        }

        /// <summary>
        /// Nothing is released here; the markers go away only through Clear.
        /// </summary>
        public void Dispose() {
        }
    }
}
