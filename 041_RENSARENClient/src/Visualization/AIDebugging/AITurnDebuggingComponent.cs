/*
 * Shows one AI agent's recorded turn decisions in the game world and in UI panels so they can be
 * inspected. Init clears every container, takes the agent's most recent recorded turn, and passes
 * it to Set. Set places world markers for agent positions, guard point, patrol route, squad, area
 * of interest and points of interest, then calls Rebuild. Rebuild fills the info panel, the
 * assessment and activity toggles, and a colour-coded grid of assessed cells. ActiveAgentActivity
 * and ActiveAssessments are shared by the toggles, the grid colouring and the field info panel, so
 * changing either one recolours the grid and refreshes the selected field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.CommandTypeModifiers;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.RoleModifier;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using AIAgentAction = Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Visualization.AIDebugging
{
    [IgnoreForCoverage]
    public class AITurnDebuggingComponent : MonoBehaviour {
        public RectTransform ActivitySelectionPanel;
        public Transform AgentPositionMarkerTransform;
        public Transform AreaOfInterestTransform;
        public Transform AssessmentFieldsTransform;
        public RectTransform AssessmentInfoPanel;
        public RectTransform AssessmentSelectionPanel;
        public RectTransform DebugAgentsListPanel;
        public RectTransform FieldInfoPanel;
        public RectTransform PoIInfoPanel;
        public Transform GuardPointTransform;
        public Transform LastKnownPositionsTransform;
        /// <summary>
        /// Grid cell whose details the field and point-of-interest panels currently show; null
        /// means no cell is selected and both panels are hidden.
        /// </summary>
        private AssessmentFieldDebugComponent mActiveDebugField;
        /// <summary>
        /// Turn currently displayed; null when the agent has no recorded turns, in which case every
        /// marker setter returns early.
        /// </summary>
        private IAITurnResult mAITurnResult;
        /// <summary>
        /// Recorded rounds of the agent; each entry's Results list holds that round's turns in
        /// order.
        /// </summary>
        private List<AITurnResultEntry> mAITurnResultEntries;
        /// <summary>
        /// Primary assessment of the displayed turn; the fallback assessment replaces it only
        /// inside Rebuild, and only while ShowFallback is set.
        /// </summary>
        private AIActivityAssessmentResult mAssessmentResult;
        private IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Zero-based position of the displayed round in mAITurnResultEntries; -1 after ClearAll or
        /// when no round exists.
        /// </summary>
        private int mRoundIndex;
        private IRuntimeGrid mRuntimeGrid;
        /// <summary>
        /// Zero-based position of the displayed turn within the current round's Results; -1 after
        /// ClearAll or when the round is empty.
        /// </summary>
        private int mTurnIndex;
        public Transform PatrolPointMarker;
        public Transform PointOfInterestTransform;
        public Transform SquadMarkerTransform;
        
        /// <summary>
        /// Activity whose assessed cells form the grid; null hides the grid because
        /// BuildAssessmentGrid and UpdateFieldColors return early.
        /// </summary>
        public AIAgentAction.AIAgentActivity ActiveAgentActivity { get; set; }
        /// <summary>
        /// When true and a fallback was attempted, Rebuild shows the fallback assessment instead of
        /// the primary one.
        /// </summary>
        public bool ShowFallback { get; set; }
        
        /// <summary>
        /// Lowest and highest summed active weight among the grid cells, used to map each cell's
        /// weight onto the 0..1 colour range.
        /// </summary>
        private class RelativeWeightInfo {
            public float MaxWeight { get; set; }

            public float MinWeight { get; set; }
        }

        /// <summary>
        /// Hides both info panels and builds the grid from whatever assessment result is stored at
        /// this point; with none, BuildAssessmentGrid only logs and returns.
        /// </summary>
        private void Start() {
            FieldInfoPanel.gameObject.SetActive(false);
            PoIInfoPanel.gameObject.SetActive(false);

            BuildAssessmentGrid(mAssessmentResult);
        }
        
        /// <summary>
        /// ClearAll must run first because it nulls mGameworldInstance, which is then reassigned
        /// before InitResults and Set need it.
        /// </summary>
        public void Init(IGameworldInstance gameworldInstance, IAIAgent agent) {
            ClearAll();

            mGameworldInstance = gameworldInstance;
            IAITurnResult aiTurnResult = InitResults(agent);

            Set(aiTurnResult);
        }

        /// <summary>
        /// Returns the last turn of the last round and records their indices. An empty history or
        /// an empty last round returns null, and the indices not yet set keep the -1 left by
        /// ClearAll.
        /// </summary>
        private IAITurnResult InitResults(IAIAgent agent) {
            //retrieve latest data
            IAITurnResult value = null;
            mAITurnResultEntries = agent.AIAgentContext.AIAgentTurnDebugDataComponent.AITurnResultEntries;
            AITurnResultEntry lastRound = mAITurnResultEntries.LastOrDefault();
            if (lastRound == null) {
                return value;
            }
            // IndexOf on the last element gives the last index, for example 2 when there are three
            // rounds.
            mRoundIndex = mAITurnResultEntries.IndexOf(lastRound);

            value = lastRound.Results.LastOrDefault();
            if (value == null){
                return value;
            }
            mTurnIndex = lastRound.Results.IndexOf(value);
            return value;
        }

        private void InitDebugAgentList() {
            ClearDebugAgentsList();

            DebugAgentsListPanelComponent debugAgentsListPanelComponent = DebugAgentsListPanel.GetComponent<DebugAgentsListPanelComponent>();
            // Settings are fetched per game world instance; the panel object is active only when
            // settings.AllDeactivated is true.
            AITurnDebuggingSettings settings = AITurnDebuggingSettings.GetOrCreate(mGameworldInstance);
            debugAgentsListPanelComponent.Set(settings);
            debugAgentsListPanelComponent.gameObject.SetActive(settings.AllDeactivated);
        }

        /// <summary>
        /// The order matters. The runtime grid must be stored before any marker setter converts
        /// cell positions to world coordinates, and ShowFallback is reset before Rebuild, so a
        /// newly shown turn always opens on its primary assessment. A null aiTurnResult leaves
        /// mAssessmentResult null through the null-conditional chain.
        /// </summary>
        public void Set(IAITurnResult aiTurnResult) {
            mAITurnResult = aiTurnResult;
            mRuntimeGrid = mGameworldInstance.RuntimeGrid;
            mAssessmentResult = mAITurnResult?.AIPlanExecutorResult.ImplementationResult.ActivityAssessmentResult;

            InitDebugAgentList();

            FieldInfoPanel.gameObject.SetActive(false);
            PoIInfoPanel.gameObject.SetActive(false);

            SetAgentPositionMarkers();
            SetGuardPointMarker();
            SetPatrolPointMarker();
            SetSquadMarkers();
            SetAreaOfInterestMarker();
            SetPointOfInterestMarker();

            ShowFallback = false;

            Rebuild();
        }

        /// <summary>
        /// The fallback branch dereferences mAITurnResult without a null check. It only runs when
        /// ShowFallback is true, which Set clears and only ToggleFallback sets.
        /// </summary>
        internal void Rebuild() {
            AIActivityAssessmentResult assessmentResult = mAssessmentResult;
            if (ShowFallback) {
                AIFallbackResult aiFallbackResult = mAITurnResult.AIPlanExecutorResult.ImplementationResult.AIFallbackResult;
                if (aiFallbackResult.FallbackAttempted) {
                    assessmentResult = aiFallbackResult.ActivityAssessmentResult;
                }
            }

            SetAssessmentInfo();
            SetAssessments(assessmentResult);
            SetActivities(assessmentResult);
            BuildAssessmentGrid(assessmentResult);
        }

        /// <summary>
        /// Draws at most one marker, for the guard point whose ID the turn recorded. No ID, or no
        /// match among the area-of-interest triggers, draws nothing.
        /// </summary>
        private void SetGuardPointMarker() {
            ClearGuardPointMarker();
            if (mAITurnResult == null) {
                return;
            }

            string guardPointID = mAITurnResult.AgentDataResult.GuardPointID;
            if (String.IsNullOrEmpty(guardPointID)) {
                return;
            }

            // Flattens the guard points of every area-of-interest trigger and takes the first
            // whose ID matches.
            RuntimeGuardPoint guardPoint = mAITurnResult.AgentDataResult.Agent.AIAgentContext.GameworldInstance.AreaOfInterestController.RuntimeAreaOfInterestTriggers
                .SelectMany(a => a.RuntimeGuardPoints).FirstOrDefault(a => a.ID == guardPointID);
            if (guardPoint == null) {
                return;
            }

            // A height offset of 0 puts the marker on the cell surface; the marker's rotation
            // follows the guard point's view direction.
            Vector3 worldCoordinates = GetWorldCoordinates(mRuntimeGrid, guardPoint.Position, 0f);
            GameObject guardPointMarker = AIAgentTurnDebugVisualization.InstantiateGuardPointPrefab();
            guardPointMarker.transform.SetParent(GuardPointTransform);
            guardPointMarker.transform.position = worldCoordinates;
            guardPointMarker.transform.rotation = GetRotationFromViewDirection(guardPoint.ViewDirection);
        }

        private void ClearGuardPointMarker() {
            // Enumerating a Transform yields its direct children as object, hence the cast.
            foreach (object child in GuardPointTransform) {
                Destroy(((Transform) child).gameObject);
            }
        }

        /// <summary>
        /// One marker per patrol point. The point whose ID equals the agent's current patrol point
        /// is highlighted, and each point with a successor gets a line to it.
        /// </summary>
        private void SetPatrolPointMarker() {
            ClearPatrolPointMarker();
            if (mAITurnResult == null) {
                return;
            }

            RuntimePatrolRoute patrolRoute = mAITurnResult.AgentDataResult.PatrolRoute;
            if (patrolRoute == null) {
                return;
            }

            foreach (RuntimePatrolPoint patrolPoint in patrolRoute.RuntimePatrolPoints) {
                Vector3 worldCoordinates = GetWorldCoordinates(mRuntimeGrid, patrolPoint.Position, 0f);

                GameObject patrolPointMarkerGameObject = AIAgentTurnDebugVisualization.InstantiatePatrolPointPrefab();
                patrolPointMarkerGameObject.transform.SetParent(PatrolPointMarker);
                patrolPointMarkerGameObject.transform.position = worldCoordinates;
                patrolPointMarkerGameObject.transform.rotation = GetRotationFromViewDirection(patrolPoint.ViewDirection);

                PatrolPointMarkerComponent patrolPointMarkerComponent = patrolPointMarkerGameObject.GetComponent<PatrolPointMarkerComponent>();

                // CurrentPatrolPoint may be null, so it is checked before its ID is compared.
                if (mAITurnResult.AgentDataResult.CurrentPatrolPoint != null && patrolPoint.ID == mAITurnResult.AgentDataResult.CurrentPatrolPoint.ID) {
                    patrolPointMarkerComponent.SetMarkerActive(true);
                }

                if (patrolPoint.NextPatrolPoint != null) {
                    // Both line ends are lifted one unit above their cells. A point without
                    // NextPatrolPoint, for example the end of an open route, gets no line.
                    Vector3 lineOrigin = GetWorldCoordinates(mRuntimeGrid, patrolPoint.Position, 1f);
                    Vector3 lineTarget = GetWorldCoordinates(mRuntimeGrid, patrolPoint.NextPatrolPoint.Position, 1f);
                    patrolPointMarkerComponent.SetConnectingLine(lineOrigin, lineTarget);
                }
            }
        }

        private void ClearPatrolPointMarker() {
            foreach (object child in PatrolPointMarker) {
                Destroy(((Transform) child).gameObject);
            }
        }

        /// <summary>
        /// Marks every cell of the area of interest carried by the agent's squad command. A missing
        /// command or area leaves the container empty.
        /// </summary>
        private void SetAreaOfInterestMarker() {
            ClearAoIMarker();
            if (mAITurnResult == null) {
                return;
            }

            IAISquadCommand command = mAITurnResult.AgentDataResult.Command;
            if (command == null) {
                return;
            }

            AreaOfInterestWrapper areaOfInterest = command.AreaOfInterest;
            if (areaOfInterest == null) {
                return;
            }

            foreach (IntVector2D intVector2D in areaOfInterest.Area) {
                Vector3 worldCoordinates = GetWorldCoordinates(mRuntimeGrid, intVector2D, 1f);
                GameObject aoiMarker = AIAgentTurnDebugVisualization.InstantiateAreaOfInterestFieldPrefab();
                aoiMarker.transform.SetParent(AreaOfInterestTransform);
                aoiMarker.transform.position = worldCoordinates;
            }
        }

        private void ClearAoIMarker() {
            foreach (object child in AreaOfInterestTransform) {
                Destroy(((Transform) child).gameObject);
            }
        }

        /// <summary>
        /// Clears both the point-of-interest and last-known-position containers, because last known
        /// positions are drawn into their own container by the same loop.
        /// </summary>
        private void SetPointOfInterestMarker() {
            ClearPoIMarker();
            ClearLastKnownPositionMarkers();
            if (mAITurnResult == null) {
                return;
            }

            AIAgentLastKnownPositionsResult agentLastKnownPositionsResult = mAITurnResult.AgentDataResult.PointsOfInterestResult;
            if (agentLastKnownPositionsResult == null) {
                return;
            }

            // Team relationships come from the environment entity and decide which last known
            // positions are shown.
            TeamInfoComponent teamInfoComponent = mGameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            foreach (PointOfInterest pointOfInterest in agentLastKnownPositionsResult.RecordedPointsOfInterest.Select(a => a.PointOfInterest)) {
                Vector3 worldCoordinates = GetWorldCoordinates(mRuntimeGrid, pointOfInterest.Position, 0.5f);

                GameObject pointOfInterestMarker;
                // The prefab is chosen by point type. Any type other than the four checked here
                // gets the unknown prefab.
                if (pointOfInterest.Type == PointOfInterestType.Noise) {
                    pointOfInterestMarker = AIAgentTurnDebugVisualization.InstantiatePoISoundPrefab();
                }
                else if (pointOfInterest.Type == PointOfInterestType.Corpse) {
                    pointOfInterestMarker = AIAgentTurnDebugVisualization.InstantiatePoICorpsePrefab();
                }
                else if (pointOfInterest.Type == PointOfInterestType.FarVisibleEnemy) {
                    pointOfInterestMarker = AIAgentTurnDebugVisualization.InstantiatePoIFarEnemyrefab();
                }
                else if (pointOfInterest.Type == PointOfInterestType.LastKnownPosition) {
                    // Last known positions skip the shared placement below and use
                    // CreateLastKnownPositionMarker instead, so the local marker stays null and
                    // both paths end with continue.
                    pointOfInterestMarker = null;

                    // A last known position is drawn only when the entity stored in its data is an
                    // enemy of the agent; other entities are skipped.
                    if (!teamInfoComponent.HasTeamRelationshipTo(pointOfInterest.GetData<LastKnownPositionData>().Entity, mAITurnResult.AgentDataResult.Agent.Entity, Relationship.EnemyRelationship)) {
                        continue;
                    }

                    // A position counts as privately visible when the agent's private list holds
                    // an entry for the same reference entity.
                    bool isPrivateVisible = 
                        agentLastKnownPositionsResult.PrivateVisibleLastKnownPositions.Any(a => a.PointOfInterest.ReferenceEntity == pointOfInterest.ReferenceEntity);

                    // RoundCount and the private-visibility flag go to the marker's panel
                    // component together with the point of interest.
                    CreateLastKnownPositionMarker(pointOfInterest, mAITurnResult.RoundCount, isPrivateVisible);
                    continue;
                }
                else {
                    pointOfInterestMarker = AIAgentTurnDebugVisualization.InstantiatePoIUnknownPrefab();
                }

                pointOfInterestMarker.transform.SetParent(PointOfInterestTransform);
                pointOfInterestMarker.transform.position = worldCoordinates;
            }

            // An extra marker is placed when a last suspicious position was recorded, meaning it
            // differs from InvalidVector. Its prefab depends on whether it came from a far visible
            // enemy or from noise.
            if (agentLastKnownPositionsResult.LastSuspiciousPosition != IntVector2D.InvalidVector) {
                Vector3 worldCoordinates = GetWorldCoordinates(mRuntimeGrid, agentLastKnownPositionsResult.LastSuspiciousPosition, 0.5f);
                GameObject pointOfInterestMarker;
                if (agentLastKnownPositionsResult.IsFarEnemyLSP) {
                    pointOfInterestMarker = AIAgentTurnDebugVisualization.InstantiateLspFarEnemyPrefab();
                }
                else  {
                    pointOfInterestMarker = AIAgentTurnDebugVisualization.InstantiateLspNoisePrefab();
                }

                pointOfInterestMarker.transform.SetParent(PointOfInterestTransform);
                pointOfInterestMarker.transform.position = worldCoordinates;
            }
        }

        private void ClearPoIMarker() {
            foreach (object child in PointOfInterestTransform) {
                Destroy(((Transform) child).gameObject);
            }
        }

        /// <summary>
        /// One marker per squad member, with a distinct prefab for the squad leader.
        /// </summary>
        private void SetSquadMarkers() {
            ClearSquadMarkers();
            if (mAITurnResult == null) {
                return;
            }

            AISquad squad = mAITurnResult.AgentDataResult.Squad;
            if (squad == null) {
                return;
            }

            foreach (IAIAgent member in squad) {
                GameObject agentPositionMarker;
                Vector3 worldCoordinates;
                // The inspected agent is drawn at its position from the start of the recorded
                // turn. Other members use their live GridPosition, so for older turns they may
                // appear where they are now.
                if (member == mAITurnResult.AgentDataResult.Agent) {
                    worldCoordinates = GetWorldCoordinates(mRuntimeGrid, mAITurnResult.AgentDataResult.AgentDataAtTurnStart.Position, 0f);
                }
                else {
                    worldCoordinates = GetWorldCoordinates(mRuntimeGrid, member.GridPosition, 0f);
                }

                if (member == squad.SquadLeader) {
                    agentPositionMarker = AIAgentTurnDebugVisualization.InstantiateSquadLeaderPositionPrefab();
                }
                else {
                    agentPositionMarker = AIAgentTurnDebugVisualization.InstantiateSquadMemberPositionPrefab();
                }

                agentPositionMarker.transform.SetParent(SquadMarkerTransform);
                agentPositionMarker.transform.position = worldCoordinates;
            }
        }

        private void ClearSquadMarkers() {
            foreach (object child in SquadMarkerTransform) {
                Destroy(((Transform) child).gameObject);
            }
        }


        private void ClearLastKnownPositionMarkers() {
            foreach (object child in LastKnownPositionsTransform) {
                Destroy(((Transform) child).gameObject);
            }
        }

        /// <summary>
        /// Places the marker on the cell surface and hands the point of interest, round count and
        /// visibility flag to its panel component for display.
        /// </summary>
        private void CreateLastKnownPositionMarker(PointOfInterest lkpPoI, int roundCount, bool privateVisible) {
            Vector3 worldCoordinates = GetWorldCoordinates(mRuntimeGrid, lkpPoI.Position, 0f);

            GameObject lastKnownPositionMarker = AIAgentTurnDebugVisualization.InstantiateLastKnownPositionPrefab();
            lastKnownPositionMarker.transform.SetParent(LastKnownPositionsTransform);
            lastKnownPositionMarker.transform.position = worldCoordinates;

            lastKnownPositionMarker.GetComponent<LastKnownPositionPanelComponent>().Set(lkpPoI, roundCount, privateVisible);
        }

        /// <summary>
        /// Draws the inspected agent at its turn-start position and view direction, then one marker
        /// per other agent recorded for the turn.
        /// </summary>
        private void SetAgentPositionMarkers() {
            ClearAgentPositionMarkers();

            if (mAITurnResult == null) {
                return;
            }

            AgentPositionDataResult agentPositionDataResult = mAITurnResult.AgentDataResult.AgentDataAtTurnStart;
            PositionAgentMarker(AIAgentTurnDebugVisualization.InstantiateOwnAgentPositionPrefab(), agentPositionDataResult.Position, agentPositionDataResult.ViewDirection);

            TeamInfoComponent teamInfoComponent = mGameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            foreach (AgentPositionDataResult agentPositionData in mAITurnResult.AgentDataResult.OtherAgentsPositionData) {
                GameObject teamMarker = null;

                // Relationship is taken from the other agent toward the inspected one. Hostile is
                // checked before Friendly, so a relationship reporting both gets the enemy prefab,
                // and one reporting neither gets the neutral prefab.
                Relationship relationship = teamInfoComponent.RelationshipTo(agentPositionData.Entity, agentPositionDataResult.Entity);
                if (relationship.Hostile) {
                    teamMarker = AIAgentTurnDebugVisualization.InstantiateEnemyAgentPositionPrefab();
                }
                else if (relationship.Friendly) {
                    teamMarker = AIAgentTurnDebugVisualization.InstantiateFriendlyAgentPositionPrefab();
                }
                else {
                    teamMarker = AIAgentTurnDebugVisualization.InstantiateOtherAgentPositionPrefab();
                }

                PositionAgentMarker(teamMarker, agentPositionData.Position, agentPositionData.ViewDirection);
            }
        }

        /// <summary>
        /// Parents the already instantiated marker under the agent-position container, places it on
        /// the cell surface and turns it to the view direction.
        /// </summary>
        private void PositionAgentMarker(GameObject instantiateAgentPositionPrefab, IntVector2D agentPosition, IntVector2D agentViewDirection) {
            Vector3 worldCoordinates = GetWorldCoordinates(mRuntimeGrid, agentPosition, 0f);
            instantiateAgentPositionPrefab.transform.SetParent(AgentPositionMarkerTransform);
            instantiateAgentPositionPrefab.transform.position = worldCoordinates;
            instantiateAgentPositionPrefab.transform.rotation = GetRotationFromViewDirection(agentViewDirection);
        }

        /// <summary>
        /// The grid's X maps to world x and the grid's Y to world z; for example a view direction
        /// of (0, 1) looks along world +z.
        /// </summary>
        private static Quaternion GetRotationFromViewDirection(IntVector2D viewDirection) {
            return Quaternion.LookRotation(new Vector3(viewDirection.X, 0f, viewDirection.Y));
        }

        private void ClearAgentPositionMarkers() {
            foreach (object child in AgentPositionMarkerTransform) {
                Destroy(((Transform) child).gameObject);
            }
        }

        /// <summary>
        /// Rebuilds the header. It adds a "Back To Current" button when the view has left the
        /// initially inspected agent, a round.turn switch, and the assessment summary with the
        /// fallback toggle.
        /// </summary>
        private void SetAssessmentInfo() {
            ClearAssessmentInfo();

            if (AIAgentTurnDebugVisualization.InitialAgent != null) {
                // The button also appears when no turn is loaded. Clicking it calls Init, which
                // returns to the initial agent's latest turn.
                if (mAITurnResult == null || AIAgentTurnDebugVisualization.InitialAgent != mAITurnResult.AgentDataResult.Agent) {
                    AIAgentTurnDebugVisualization.AddInfoButton(AssessmentInfoPanel.transform, "", "Back To Current", () => {
                        Init(mGameworldInstance, AIAgentTurnDebugVisualization.InitialAgent);
                    });
                }
            }
            if (mAITurnResult == null) {
                AIAgentTurnDebugVisualization.AddInfoText(AssessmentInfoPanel.transform, "ERROR", "No Turn Result");
                return;
            }

            // The label uses the zero-based indices; for example, the third turn of the first
            // round reads "Round 0.2".
            TurnResultSwitchComponent turnSwitch = AIAgentTurnDebugVisualization.SetTurnSwitch(AssessmentInfoPanel, $"Round {mRoundIndex}.{mTurnIndex}");
            turnSwitch.NextButton.onClick.AddListener(OnNextTurnSelected);
            turnSwitch.PreviousButton.onClick.AddListener(OnPreviousTurnSelected);

            AssessmentInfoPanelComponent assessmentInfoPanelComponent = AssessmentInfoPanel.GetComponent<AssessmentInfoPanelComponent>();
            // ToggleFallback is passed as a callback so the panel can switch between primary and
            // fallback assessment.
            assessmentInfoPanelComponent.Set(mAITurnResult, ShowFallback, ToggleFallback);
        }

        private void ClearAssessmentInfo() {
            foreach (object child in AssessmentInfoPanel) {
                Destroy(((Transform) child).gameObject);
            }
        }
        /// <summary>
        /// Only flips the flag and rebuilds the panels and grid; world markers stay as they are
        /// because they depend on the turn, not on the assessment.
        /// </summary>
        private void ToggleFallback() {
            ShowFallback = !ShowFallback;
            Rebuild();
        }
        /// <summary>
        /// Advances within the round, or moves to turn 0 of the next round at the round's end. With
        /// round result counts [2, 3], position 0.1 goes to 1.0, and position 1.2 stays put because
        /// no round 2 exists.
        /// </summary>
        private void OnNextTurnSelected() {
            if (mRoundIndex < 0 || mRoundIndex > mAITurnResultEntries.Count) {
                return;
            }

            AITurnResultEntry currentRound = mAITurnResultEntries[mRoundIndex];
            int nextTurnIndex = mTurnIndex + 1;
            IAITurnResult nextTurnResult;

            if (nextTurnIndex >= currentRound.Results.Count) {
                int nextRoundIndex = mRoundIndex + 1;
                // A following round with no results also stops navigation, so turn index 0 is
                // never applied to an empty list.
                if (nextRoundIndex >= mAITurnResultEntries.Count || mAITurnResultEntries[nextRoundIndex].Results.Count == 0) {
                    return;
                }

                mRoundIndex = nextRoundIndex;
                mTurnIndex = 0;
            }
            else {
                mTurnIndex = nextTurnIndex;
            }

            nextTurnResult = mAITurnResultEntries[mRoundIndex].Results[mTurnIndex];
            Set(nextTurnResult);
        }

        /// <summary>
        /// Steps back within the round, or moves to the last turn of the previous round. With
        /// counts [2, 3], position 1.0 goes to 0.1, and position 0.0 stays put.
        /// </summary>
        private void OnPreviousTurnSelected() {
            if (mRoundIndex < 0 || mRoundIndex > mAITurnResultEntries.Count) {
                return;
            }

            int previousTurnIndex = mTurnIndex - 1;
            List<IAITurnResult> turnResults;

            if (previousTurnIndex < 0) {
                int previousRoundIndex = mRoundIndex - 1;
                if (previousRoundIndex < 0) {
                    return;
                }

                mRoundIndex = previousRoundIndex;
                // If the previous round holds no results, this yields -1, and the check below
                // returns without calling Set.
                mTurnIndex = mAITurnResultEntries[mRoundIndex].Results.Count- 1;
            }
            else {
                mTurnIndex = previousTurnIndex;
            }

            turnResults = mAITurnResultEntries[mRoundIndex].Results;
            if (turnResults.Count < mTurnIndex || mTurnIndex < 0) {
                return;
            }

            IAITurnResult nextTurnResult = turnResults[mTurnIndex];
            Set(nextTurnResult);
        }

        /// <summary>
        /// Builds one toggle per assessed activity and preselects the chosen field's activity when
        /// the assessment succeeded. An unsuccessful assessment leaves no activity selected, so the
        /// grid stays empty until the user picks one.
        /// </summary>
        private void SetActivities(AIActivityAssessmentResult assessmentResult) {
            ClearActivities();
            if (assessmentResult == null) {
                return;
            }

            List<AIAgentAction.AIAgentActivity> activities = assessmentResult.AssessedFields.Keys.ToList();
            if (assessmentResult.Successful) {
                ActiveAgentActivity = assessmentResult.ChosenField.AgentActivity;
            }
            else {
                ActiveAgentActivity = null;
                if (activities.Any()) {
                    Logger.Default.Error("AITurnDebuggingComponent.SetActivities(): Assessment was unsuccessful");
                }
                else {
                    Logger.Default.Error("AITurnDebuggingComponent.SetActivities(): Assessment was unsuccessful, select Activity to see failed attempts");
                }
            }

            // All activity toggles share this group, so turning one on turns the others off.
            ToggleGroup toggleGroup = ActivitySelectionPanel.GetComponent<ToggleGroup>();

            if (activities.Any()) {
                foreach (AIAgentAction.AIAgentActivity agentActivity in activities) {
                    GameObject togglePrefab = Instantiate(AIAgentTurnDebugVisualization.AssessmentTogglePrefab);
                    togglePrefab.transform.SetParent(ActivitySelectionPanel, true);

                    Toggle toggle = togglePrefab.GetComponent<Toggle>();
                    toggle.group = toggleGroup;
                    // The initial state is set before the listener is attached, so building the
                    // toggles does not trigger ActivityChanged.
                    toggle.isOn = agentActivity == ActiveAgentActivity;

                    toggle.onValueChanged.AddListener(active => ActivityChanged(assessmentResult, active, agentActivity));

                    Text text = togglePrefab.GetComponentInChildren<Text>();
                    // The label is the activity's short property name; an empty name shows "NO
                    // SKILL DATA" instead.
                    string value = GameLogicIDs.GetShortPropertyName(agentActivity.Activity.Id);

                    string label = string.IsNullOrEmpty(value) ? "NO SKILL DATA" : value;
                    text.text = label;
                }
            }
            else {
                AIAgentTurnDebugVisualization.AddInfoText(ActivitySelectionPanel, "", "No Activities");
            }
        }

        /// <summary>
        /// Also resets ActiveAgentActivity, so the grid has no selection until SetActivities picks
        /// one again.
        /// </summary>
        private void ClearActivities() {
            foreach (object child in ActivitySelectionPanel) {
                Destroy(((Transform) child).gameObject);
            }

            ActiveAgentActivity = null;
        }

        private void ClearDebugAgentsList() {
            DebugAgentsListPanelComponent debugAgentsListPanelComponent = DebugAgentsListPanel.GetComponent<DebugAgentsListPanelComponent>();
            debugAgentsListPanelComponent.Clear();
        }

        /// <summary>
        /// Toggles in a group also fire when they turn off. Those events are ignored, so the grid
        /// is rebuilt once, for the newly selected activity.
        /// </summary>
        private void ActivityChanged(AIActivityAssessmentResult assessmentResult, bool active, AIAgentAction.AIAgentActivity agentActivity) {
            if (!active) {
                return;
            }

            ActiveAgentActivity = agentActivity;
            BuildAssessmentGrid(assessmentResult);
        }

        /// <summary>
        /// Starts with every assessment active, matching the toggles, which are all created in the
        /// on state. An "[All]" toggle is added first when any assessments exist.
        /// </summary>
        private void SetAssessments(AIActivityAssessmentResult assessmentResult) {
            ClearAssessments();
            if (assessmentResult == null) {
                return;
            }

            ActiveAssessments.AddRange(assessmentResult.Assessments);

            if (assessmentResult.Assessments.Any()) {
                // Sets every toggle under the panel, including "[All]" itself, to the same value.
                // Each individual toggle's own listener then adds or removes its assessment.
                AddAssessmentToggle("[All]", b => {
                    AssessmentSelectionPanel.GetComponentsInChildren<Toggle>().Apply(a => a.isOn = b);
                });

                foreach (IActivityAssessment assessment in assessmentResult.Assessments) {
                    UnityAction<bool> assessmentToggle = b => AssessmentChanged(b, assessmentResult, assessment);
                    AddAssessmentToggle(assessment, assessmentToggle);
                }
            }
            else {
                AIAgentTurnDebugVisualization.AddInfoText(AssessmentSelectionPanel, "", "No Assessments");
            }
        }

        private void ClearAssessments() {
            foreach (object child in AssessmentSelectionPanel) {
                Destroy(((Transform) child).gameObject);
            }

            // A fresh list replaces the old one, so the field info panel is later given this new
            // instance.
            ActiveAssessments = new List<IActivityAssessment>();
        }

        /// <summary>
        /// The label shows the debug name and the raw weight in invariant culture, for example
        /// "Name (1.5)". Below it, info lines show the weight after the modifier for the agent's
        /// role and the one for the command type, each when present.
        /// </summary>
        private void AddAssessmentToggle(IActivityAssessment assessment, UnityAction<bool> unityAction) {
            string weight = assessment.Weight.ToString(CultureInfo.InvariantCulture);
            string label = $"{assessment.DebugName} ({weight})";
            AddAssessmentToggle(label, unityAction);

            // Uses the first role modifier whose role equals the agent's role from the recorded
            // turn.
            IActivityAssessmentRoleModifier roleModifier = assessment.RoleModifiers.FirstOrDefault(a => a.Role == mAITurnResult.AgentDataResult.Role);
            if (roleModifier != null) {
                // Strips the common name parts so only the modifier kind remains in the info line.
                string roleModifierType = roleModifier.GetType().Name
                    .Replace("ActivityAssessment", "")
                    .Replace("Role", "")
                    .Replace("Modifier", "");
                weight += $"[{roleModifier.Role.DebugName}|{roleModifierType} {roleModifier.DebugValue}] => {roleModifier.Apply(assessment.Weight)}";
                AIAgentTurnDebugVisualization.AddInfoText(AssessmentSelectionPanel, $"\t[{roleModifier.Role.DebugName}|{roleModifierType}]", $"=> {roleModifier.Apply(assessment.Weight)}");
            }

            // With no command, the comparison is against null.
            IActivityAssessmentCommandTypeModifier commandTypeModifier = assessment.CommandTypeModifiers.FirstOrDefault(t => t.CommandType == mAITurnResult.AgentDataResult.Command?.CommandType);
            if (commandTypeModifier != null) {
                string commandModifierType = commandTypeModifier.GetType().Name
                    .Replace("ActivityAssessment", "")
                    .Replace("CommandType", "")
                    .Replace("Modifier", "");
                AIAgentTurnDebugVisualization.AddInfoText(AssessmentSelectionPanel, $"\t[{commandTypeModifier.CommandType}|{commandModifierType}]", $"=> {commandTypeModifier.Apply(assessment.Weight)}");
            }
        }

        /// <summary>
        /// The toggle is switched on before the listener is attached, so creating it does not fire
        /// the callback.
        /// </summary>
        private void AddAssessmentToggle(string label, UnityAction<bool> unityAction) {
            GameObject toggle = Instantiate(AIAgentTurnDebugVisualization.AssessmentTogglePrefab);
            toggle.transform.SetParent(AssessmentSelectionPanel, true);
            Toggle toggleGameObject = toggle.GetComponent<Toggle>();
            toggleGameObject.isOn = true;
            toggleGameObject.onValueChanged.AddListener(unityAction);
            toggle.GetComponentInChildren<Text>().text = label;
        }

        /// <summary>
        /// Keeps ActiveAssessments in step with the toggles, then recolours the grid and refreshes
        /// the selected field's info for the new set. The Contains check keeps an assessment from
        /// being added twice.
        /// </summary>
        private void AssessmentChanged(bool active, AIActivityAssessmentResult assessmentResult, IActivityAssessment assessment)
        {
            if (active)
            {
                if (!ActiveAssessments.Contains(assessment))
                {
                    ActiveAssessments.Add(assessment);
                }
            }
            else
            {
                ActiveAssessments.Remove(assessment);
            }

            UpdateFieldColors(assessmentResult);
            UpdateFieldInfo();
        }
        
        /// <summary>
        /// Assessments whose weighted values count toward each cell's colour;
        /// FieldInfoPanelComponent also receives this list.
        /// </summary>
        public List<IActivityAssessment> ActiveAssessments { get; set; } = new List<IActivityAssessment>(0);

        /// <summary>
        /// Draws one cell marker per field assessed for ActiveAgentActivity, then colours them and
        /// refreshes the selected field's info. Nothing is drawn when there is no result or no
        /// activity, or when the activity has no assessed fields.
        /// </summary>
        public void BuildAssessmentGrid(AIActivityAssessmentResult assessmentResult) {
            ClearAssessmentGrid();

            if (assessmentResult == null) {
                Logger.Default.Info("AITurnDebuggingComponent.BuildAssessmentGrid(): No AssessmentResult.");
                return;
            }

            if (ActiveAgentActivity == null) {
                Logger.Default.Error("AITurnDebuggingComponent.BuildAssessmentGrid(): No Activity selected!");
                return;
            }

            if (!assessmentResult.AssessedFields.ContainsKey(ActiveAgentActivity)) {
                return;
            }

            foreach (ActivityAssessmentField assessmentField in assessmentResult.AssessedFields[ActiveAgentActivity]) {
                PlacePrefab(assessmentField);
            }

            UpdateFieldColors(assessmentResult);
            UpdateFieldInfo();
        }

        private void ClearAssessmentGrid() {
            foreach (object child in AssessmentFieldsTransform) {
                Destroy(((Transform) child).gameObject);
            }
        }

        /// <summary>
        /// An empty list yields Min and Max of 0, which UpdateFieldColors treats as a flat range
        /// and colours blue.
        /// </summary>
        private RelativeWeightInfo GetRelativeWeightInfo(List<ActivityAssessmentField> assessmentFields) {
            if (assessmentFields.IsEmpty()) {
                return new RelativeWeightInfo();
            }

            // Each cell's summed weight is computed twice, once for the maximum and once for the
            // minimum.
            return new RelativeWeightInfo {
                MaxWeight = assessmentFields.Max(a => GetActiveAssessmentValuesFromField(a)),
                MinWeight = assessmentFields.Min(a => GetActiveAssessmentValuesFromField(a)),
            };
        }

        /// <summary>
        /// Colours each cell by its summed active weight relative to the other cells. With min 2,
        /// max 10 and a cell at 6, the relative weight is (6 - 2) / (10 - 2) = 0.5, which is green.
        /// </summary>
        private void UpdateFieldColors(AIActivityAssessmentResult assessmentResult) {
            if (ActiveAgentActivity == null || !assessmentResult.AssessedFields.ContainsKey(ActiveAgentActivity)) {
                return;
            }

            var fieldAssessments = assessmentResult.AssessedFields[ActiveAgentActivity];
            var relativeWeightInfo = GetRelativeWeightInfo(fieldAssessments);

            foreach (Transform child in AssessmentFieldsTransform) {
                var debugComponent = child.GetComponent<AssessmentFieldDebugComponent>();
                var rawWeight = GetActiveAssessmentValuesFromField(debugComponent.ActivityAssessmentField);
                // When all cells share one weight, the division would be by zero, so the cells
                // become fully red if that weight is above 0 and blue otherwise.
                var relativeWeight = 
                    relativeWeightInfo.MaxWeight != relativeWeightInfo.MinWeight ? ((rawWeight - relativeWeightInfo.MinWeight) / (relativeWeightInfo.MaxWeight - relativeWeightInfo.MinWeight)) : 
                    (relativeWeightInfo.MaxWeight > 0 ? 1 : 0);
                child.GetComponent<MeshRenderer>().material.color = GetColorByRelativeWeight(relativeWeight);
            }
        }

        /// <summary>
        /// Adds the weighted values of the assessments that are currently switched on; with every
        /// assessment off, each cell sums to 0.
        /// </summary>
        private float GetActiveAssessmentValuesFromField(ActivityAssessmentField activityAssessmentField) {
            return activityAssessmentField.AssessmentValues
                .Where(a => ActiveAssessments.Contains(a.Key))
                .Sum(a => a.Value.WeightedValue);
        }

        /// <summary>
        /// Blends across three colours: t from 0 to 0.5 goes from a to b, and 0.5 to 1 from b to c.
        /// For example, t = 0.75 gives the midpoint of b and c.
        /// </summary>
        private static Color Lerp3(Color a, Color b, Color c, float t) {
            const float divider = 0.5f;
            if (t < divider) {
                return Color.Lerp(a, b, t / divider);
            }

            return Color.Lerp(b, c, (t - divider) / divider);
        }
        
        /// <summary>
        /// Maps 0 to blue, 0.5 to green and 1 to red, with alpha 0.7 so the terrain shows through.
        /// </summary>
        private static Color GetColorByRelativeWeight(float relativeWeight) {
            var lerp = Lerp3(Color.blue, Color.green, Color.red, relativeWeight);
            lerp.a = .70f;
            return lerp;
        }

        /// <summary>
        /// Lifts the cell marker 0.3 above the cell surface so it sits above the ground but below
        /// points of interest at 0.5.
        /// </summary>
        private void PlacePrefab(ActivityAssessmentField assessmentField) {
            IntVector2D targetPosition = assessmentField.TargetPosition;
            Vector3 worldCoordinates = GetWorldCoordinates(mRuntimeGrid, targetPosition, 0.3f);
            GameObject assessmentFieldPrefab = CreateFieldVisualization(assessmentField);
            assessmentFieldPrefab.transform.position = worldCoordinates;
            var assessmentFieldDebugComponent = assessmentFieldPrefab.GetComponent<AssessmentFieldDebugComponent>();
            assessmentFieldDebugComponent.ActivityAssessmentField = assessmentField;
        }

        /// <summary>
        /// The back-reference to this component lets the field component report clicks to it. The
        /// field the assessment chose is marked so it stands out in the grid.
        /// </summary>
        private GameObject CreateFieldVisualization(ActivityAssessmentField assessmentField) {
            GameObject prefabInstance = AIAgentTurnDebugVisualization.InstantiateFieldPrefab();
            prefabInstance.transform.SetParent(AssessmentFieldsTransform, true);

            AssessmentFieldDebugComponent assessmentFieldDebugComponent = prefabInstance.GetComponent<AssessmentFieldDebugComponent>();
            assessmentFieldDebugComponent.ActivityAssessmentField = assessmentField;
            assessmentFieldDebugComponent.AITurnDebuggingComponent = this;
            if (assessmentField.Chosen) {
                assessmentFieldDebugComponent.SetChosen(true);
            }

            return prefabInstance;
        }

        /// <summary>
        /// Takes x and z from the grid's cell-to-world mapping and the height from the cell itself
        /// plus heightOffset. The position must be a valid index into the runtime grid.
        /// </summary>
        private static Vector3 GetWorldCoordinates(IRuntimeGrid runtimeGrid, IntVector2D targetPosition, float heightOffset) {
            Vector3 coordinate = runtimeGrid.MapToWorldCoordinates(targetPosition).ToVector3();
            coordinate = new Vector3(coordinate.x, runtimeGrid[targetPosition].Height + heightOffset, coordinate.z);
            return coordinate;
        }

        /// <summary>
        /// Clicking an AI agent re-initialises the whole view for that agent. Any other entity is
        /// converted to its cell, and the assessed field there is selected.
        /// </summary>
        public void OnFieldClicked(IGenericVisualEntity visualEntity) {
            if (visualEntity.Entity.TryGetComponent(out AIAgentContextDataComponent aiAgentContextComponent)) {
                Init(mGameworldInstance, aiAgentContextComponent.AIAgentContext.AIAgent);
                return;
            }

            IntVector2D cellPosition = mGameworldInstance.RuntimeGrid.MapToCellCoordinates(visualEntity.WorldPosition.ToVector2D());
            OnFieldClicked(cellPosition);
        }

        /// <summary>
        /// Uses the first drawn field on that cell. A cell with no field passes null, which clears
        /// the selection and hides the info panels.
        /// </summary>
        public void OnFieldClicked(IntVector2D cellPosition) {
            AssessmentFieldDebugComponent fieldDebugComponent = AssessmentFieldsTransform.GetComponentsInChildren<AssessmentFieldDebugComponent>().FirstOrDefault(a => a.ActivityAssessmentField.TargetPosition == cellPosition);
            OnFieldClicked(fieldDebugComponent);
        }

        /// <summary>
        /// Deselects the previous field only when a different one is clicked; the new field is
        /// marked selected in UpdateFieldInfo.
        /// </summary>
        public void OnFieldClicked(AssessmentFieldDebugComponent assessmentFieldDebugComponent) {
            if (mActiveDebugField != null && mActiveDebugField != assessmentFieldDebugComponent) {
                mActiveDebugField.GetComponent<AssessmentFieldDebugComponent>().SetSelected(false);
            }

            mActiveDebugField = assessmentFieldDebugComponent;

            UpdateFieldInfo();
        }

        /// <summary>
        /// Both info panels are shown only while a field is selected, and the field panel receives
        /// the active assessments so it matches the grid colouring.
        /// </summary>
        private void UpdateFieldInfo() {
            bool activeField = mActiveDebugField != null;

            FieldInfoPanel.gameObject.SetActive(activeField);
            PoIInfoPanel.gameObject.SetActive(activeField);
            if (!activeField) {
                return;
            }

            mActiveDebugField.GetComponent<AssessmentFieldDebugComponent>().SetSelected(true);

            FieldInfoPanelComponent fieldInfoPanelComponent = FieldInfoPanel.GetComponent<FieldInfoPanelComponent>();
            fieldInfoPanelComponent.Set(mActiveDebugField.ActivityAssessmentField, ActiveAssessments);
        }

        /// <summary>
        /// Resets all view state before a new agent is loaded: the containers are emptied, the
        /// history becomes an empty list, and both indices become -1, so navigation has nothing to
        /// step through until InitResults fills them.
        /// </summary>
        private void ClearAll() {
            ClearDebugAgentsList();
            ClearActivities();
            ClearAgentPositionMarkers();
            ClearAssessmentGrid();
            ClearAssessmentInfo();
            ClearAssessments();
            ClearLastKnownPositionMarkers();
            ClearPoIMarker();
            ClearAoIMarker();
            ClearSquadMarkers();
            ClearGuardPointMarker();
            ClearPatrolPointMarker();

            mAITurnResult = null;
            mGameworldInstance = null;
            mAITurnResultEntries = new List<AITurnResultEntry>(0);
            mRoundIndex = -1;
            mTurnIndex = -1;
            ShowFallback = false;
        }
    }
}
