/*
 * Runs a debug view of one AI agent's turn and keeps its state in static fields. Create removes
 * any earlier view and clones the debugging prefab as the root. It passes the game world and agent
 * to that root's AITurnDebuggingComponent, then puts the scene camera into debug mode and turns
 * off field-of-view rendering, saving both earlier values. Destroy removes the root and restores
 * those values, while ShouldDebug decides from the stored filter settings whether a turn result
 * gets a view. The remaining helpers clone the cached marker and UI prefabs, placing UI elements
 * under a parent with a reset local transform.
 */
using System;
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Visualization.GameCamera;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Visualization.AIDebugging
{
    public static class AIAgentTurnDebugVisualization
    {
        #region consts
        /// <summary>
        /// Static fields initialize in text order, so this loader must stay above the prefab fields
        /// that call it during class initialization.
        /// </summary>
        private static readonly LocalResourceLoader sLocalResourceLoader = new LocalResourceLoader();

        private const string PREFAB_TURN_DEBUGGING = "Prefabs/AIDebug/AITurnDebugging";
        private const string PREFAB_ASSESSMENT_FIELD = "Prefabs/AIDebug/AssessedField";
        private const string PREFAB_ASSESSMENT_CHOSEN_MARKER = "Prefabs/AIDebug/ChosenMarker";
        private const string PREFAB_ASSESSMENT_SELECTED_MARKER = "Prefabs/AIDebug/SelectedMarker";
        private const string PREFAB_ASSESSMENT_AGENT_POSITION_MARKER = "Prefabs/AIDebug/ActiveAgentMarker";
        private const string PREFAB_ASSESSMENT_FRIENDLY_AGENT_POSITION_MARKER = "Prefabs/AIDebug/FriendlyAgentMarker";
        private const string PREFAB_ASSESSMENT_OTHER_AGENT_POSITION_MARKER = "Prefabs/AIDebug/OtherAgentMarker";
        private const string PREFAB_ASSESSMENT_ENEMY_AGENT_POSITION_MARKER = "Prefabs/AIDebug/EnemyAgentMarker";
        private const string PREFAB_ASSESSMENT_GUARD_POINT_MARKER = "Prefabs/AIDebug/GuardPointMarker";
        private const string PREFAB_ASSESSMENT_PATROL_POINT_MARKER = "Prefabs/AIDebug/PatrolPointMarker";
        private const string PREFAB_ASSESSMENT_SQUAD_MEMBER_POSITION_MARKER = "Prefabs/AIDebug/SquadMemberMarker";
        private const string PREFAB_ASSESSMENT_SQUAD_LEADER_POSITION_MARKER = "Prefabs/AIDebug/SquadLeaderMarker";
        private const string PREFAB_ASSESSMENT_LAST_KNOWN_POSITION_MARKER = "Prefabs/AIDebug/LastKnownPositionMarker";
        private const string PREFAB_ASSESSMENT_POI_SOUND_MARKER = "Prefabs/AIDebug/PoISoundMarker";
        private const string PREFAB_ASSESSMENT_POI_OBJECT_MARKER = "Prefabs/AIDebug/PoIObjectMarker";
        private const string PREFAB_ASSESSMENT_POI_FAR_ENEMY_MARKER = "Prefabs/AIDebug/PoIFarEnemyMarker";
        private const string PREFAB_ASSESSMENT_LSP_NOISE_MARKER = "Prefabs/AIDebug/LSPNoiseMarker";
        private const string PREFAB_ASSESSMENT_LSP_FAR_ENEMY_MARKER = "Prefabs/AIDebug/LSPFarEnemyMarker";
        private const string PREFAB_ASSESSMENT_POI_UNKNOWN_MARKER = "Prefabs/AIDebug/PoIUnknownMarker";
        private const string PREFAB_ASSESSMENT_AREA_OF_INTEREST_FIELD_MARKER = "Prefabs/AIDebug/AreaOfInterestFieldMarker";
        private const string ASSESSMENT_TOGGLE = "Prefabs/AIDebug/AssessmentToggle";
        private const string INFO_TEXT = "Prefabs/AIDebug/InfoText";
        private const string INFO_BUTTON = "Prefabs/AIDebug/InfoButton";
        private const string INFO_TOGGLE = "Prefabs/AIDebug/InfoToggle";
        private const string TURN_SWITCH = "Prefabs/AIDebug/TurnResultSwitch";

        /// <summary>
        /// Every prefab below is loaded once, when the class is first used, and shared by all later
        /// clones.
        /// </summary>
        private static readonly GameObject sDebuggingPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_TURN_DEBUGGING);

        public static readonly GameObject FieldPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_FIELD);
        public static readonly GameObject ChosenPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_CHOSEN_MARKER);
        public static readonly GameObject SelectedPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_SELECTED_MARKER);
        public static readonly GameObject OwnAgentPositionPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_AGENT_POSITION_MARKER);
        public static readonly GameObject OtherAgentPositionPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_OTHER_AGENT_POSITION_MARKER);
        public static readonly GameObject FriendlyAgentPositionPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_FRIENDLY_AGENT_POSITION_MARKER);
        public static readonly GameObject EnemyAgentPositionPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_ENEMY_AGENT_POSITION_MARKER);
        public static readonly GameObject GuardPointPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_GUARD_POINT_MARKER);
        public static readonly GameObject PatrolPointPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_PATROL_POINT_MARKER);
        public static readonly GameObject SquadMemberPositionPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_SQUAD_MEMBER_POSITION_MARKER);
        public static readonly GameObject SquadLeaderPositionPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_SQUAD_LEADER_POSITION_MARKER);
        public static readonly GameObject LastKnownPositionPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_LAST_KNOWN_POSITION_MARKER);
        public static readonly GameObject PoISoundPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_POI_SOUND_MARKER);
        public static readonly GameObject PoIObjectPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_POI_OBJECT_MARKER);
        public static readonly GameObject PoIFarEnemyPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_POI_FAR_ENEMY_MARKER);
        public static readonly GameObject LspFarEnemyPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_LSP_FAR_ENEMY_MARKER);
        public static readonly GameObject LspNoisePrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_LSP_NOISE_MARKER);
        public static readonly GameObject PoIUnknownPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_POI_UNKNOWN_MARKER);
        public static readonly GameObject AreaOfInterestFieldMarkerPrefab = sLocalResourceLoader.LoadResource<GameObject>(PREFAB_ASSESSMENT_AREA_OF_INTEREST_FIELD_MARKER);
        public static readonly GameObject AssessmentTogglePrefab = sLocalResourceLoader.LoadResource<GameObject>(ASSESSMENT_TOGGLE);
        public static readonly GameObject InfoTextPrefab = sLocalResourceLoader.LoadResource<GameObject>(INFO_TEXT);
        public static readonly GameObject InfoButtonPrefab = sLocalResourceLoader.LoadResource<GameObject>(INFO_BUTTON);
        public static readonly GameObject InfoTogglePrefab = sLocalResourceLoader.LoadResource<GameObject>(INFO_TOGGLE);
        public static readonly GameObject TurnSwitchPrefab = sLocalResourceLoader.LoadResource<GameObject>(TURN_SWITCH);
        #endregion


        /// <summary>
        /// Null means no earlier value was saved, so deactivation leaves that component as it is; a
        /// value is the state to restore.
        /// </summary>
        private static bool? sCameraDebugMode = null;
        private static bool? sFovComponentActive = null;

        /// <summary>
        /// Root of the current debug view, and the only object Destroy removes; IsActive and the
        /// click handlers depend on it.
        /// </summary>
        private static GameObject sDebuggingRoot = null;
        public static bool IsActive => sDebuggingRoot != null;

        /// <summary>
        /// Kept across Create calls so a later call given no agent can rebuild the view for the
        /// same agent; Destroy clears it.
        /// </summary>
        public static IAIAgent InitialAgent { get; private set; }

        /// <summary>
        /// The team filter only excludes teams that have an entry set to false, and teams with no
        /// entry pass. The agent filter then requires an entry set to true. Example: with filters
        /// active, an agent whose team has no entry and who is not in AllAIAgentsToDebug returns
        /// false, while the same agent mapped to true returns true.
        /// </summary>
        public static bool ShouldDebug(IGameworldInstance gameworldInstance, object aiTurnResult)
        {
            // A non-agent result becomes null here and is not debugged once a filter is active,
            // so only agents reach the team lookup below.
            var aiAgent = aiTurnResult as IAIAgent;
            
            // without settings everything is debugged
            AITurnDebuggingSettings settings = AITurnDebuggingSettings.GetOrCreate(gameworldInstance);
            // A null result from GetOrCreate is treated as having no filtering at all.
            if (settings == null)
            {
                return true;
            }

            // with all filters deactivated everything is debugged
            if (settings.AllDeactivated)
            {
                return true;
            }

            // Reached only when some filter is active.
            if (aiAgent == null)
            {
                return false;
            }

            // only debug selected team
            bool active = true;
            // When the team has no entry, TryGetValue returns false and the check falls through,
            // so unlisted teams are not excluded.
            if (settings.AllTeamsToDebug.TryGetValue(aiAgent.AITeam, out active) && !active)
            {
                return false;
            }

            // only debug selected AI agent
            active = true;
            // TryGetValue overwrites active, so only an agent present in the map with the value
            // true is debugged.
            return settings.AllAIAgentsToDebug.TryGetValue(aiAgent, out active) && active;
        }

        /// <summary>
        /// Each call removes the current view first, so at most one debug root exists. A non-agent
        /// argument reuses the last agent given to Create.
        /// </summary>
        public static void Create(IGameworldInstance gameworldInstance, object aiAgentObj)
        {
            // load settings
            AITurnDebuggingSettings.GetOrCreate(gameworldInstance);

            // this will be called for EVERY vantage point agent
            // so we have to get rid of everything previous
            var previousAgent = InitialAgent;
            // Destroy clears InitialAgent, so the value is saved before the call and put back
            // after it.
            Destroy();
            InitialAgent = previousAgent;
            var aiAgent = aiAgentObj as IAIAgent;

            // remember initial agent
            if (aiAgent == null)
            {
                // With no agent and no earlier one, nothing is created, but the earlier view has
                // already been removed and the camera and field-of-view settings restored.
                if (InitialAgent == null)
                {
                    return;
                }
                else
                {
                    aiAgent = InitialAgent;
                }
            }
            else
            {
                InitialAgent = aiAgent;
            }

            // create
            try
            {
                // If cloning throws, the root stays null, so IsActive is false and the camera and
                // field-of-view settings are left as they are.
                sDebuggingRoot = InstantiateDebuggingPrefab();
            }
            catch (Exception ex)
            {
                Logger.Debug.Error($"{nameof(AIAgentTurnDebugVisualization)}.{nameof(Create)}(): " +
                                $"There was an error when trying to instantiate the TurnDebugger! " +
                                $"Exception enclosed:\n {ex}");
                return;
            }

            // link components
            sDebuggingRoot.GetComponent<AITurnDebuggingComponent>().Init(gameworldInstance, aiAgent);

            // The camera is switched only after the root and its component are set up. If an
            // exception escapes before this line, no camera state is saved.
            OnDebugModeActivated();
        }

        /// <summary>
        /// Because Create runs Destroy first, the saved values are the ones Destroy has just
        /// restored. Example: the camera starts with DebugMode false. The first Create saves false
        /// and sets true. A second Create first restores false, then saves false again, so the
        /// final Destroy still returns false.
        /// </summary>
        private static void OnDebugModeActivated()
        {
            var gameCameraComponent = UnityEngine.Object.FindObjectOfType<GameCameraUnityComponent>();
            // Without a camera component nothing is saved, and the null value makes deactivation
            // skip the camera.
            if (gameCameraComponent == null)
            {
                Logger.Default.Error($"AIAgentTurnDebugVisualization.Create(): " +
                                     $"GameCameraUnityComponent not found in scene. Cannot active Debug Mode.");

            }
            else
            {
                sCameraDebugMode = gameCameraComponent.DebugMode;
                gameCameraComponent.DebugMode = true;
            }

            var fovRenderComponent = UnityEngine.Object.FindObjectOfType<FieldOfViewRenderingComponent>();
            if (fovRenderComponent != null)
            {
                // The earlier enabled state is saved only when the component exists; otherwise the
                // value stays null and is not restored.
                sFovComponentActive = fovRenderComponent.enabled;
                fovRenderComponent.enabled = false;
            }
        }

        /// <summary>
        /// Can be called when no view exists. The root check is skipped, and only values that were
        /// saved are written back.
        /// </summary>
        public static void Destroy()
        {
            // clean up debugging
            if (sDebuggingRoot != null)
            {
                // Unity destroys objects at the end of the frame, so the field is cleared at once
                // to make IsActive false right away.
                UnityEngine.Object.Destroy(sDebuggingRoot);
                sDebuggingRoot = null;
            }

            // (just to be sure) start fresh
            sDebuggingRoot = null;
            // Clearing the agent here means any caller of Destroy other than Create drops the
            // fallback that Create uses for null input.
            InitialAgent = null;

            OnDebugModeDeactivated();
        }

        private static void OnDebugModeDeactivated()
        {
            // The camera is looked up again because the one seen on activation may have been
            // replaced or destroyed.
            var gameCameraComponent = UnityEngine.Object.FindObjectOfType<GameCameraUnityComponent>();
            // Unity's bool conversion on an object is false for null and for destroyed objects, so
            // a camera destroyed since activation is skipped.
            if (gameCameraComponent && sCameraDebugMode.HasValue)
            {
                gameCameraComponent.DebugMode = sCameraDebugMode.Value;
                
            }

            // Cleared even when no camera was found, so a stale value is never applied by a later
            // Destroy.
            sCameraDebugMode = null;

            var fovRenderComponent = UnityEngine.Object.FindObjectOfType<FieldOfViewRenderingComponent>();
            if (fovRenderComponent != null && sFovComponentActive.HasValue)
            {
                fovRenderComponent.enabled = sFovComponentActive.Value;
            }

            // Cleared in every case, like the camera value, so the next activation saves a fresh
            // state.
            sFovComponentActive = null;
        }

        /// <summary>
        /// Clicks are forwarded to the debugging component only while a root exists and are dropped
        /// otherwise.
        /// </summary>
        public static void OnMouseClick(IGenericVisualEntity targetEntity)
        {
            if (!IsActive)
            {
                return;
            }

            // The component is looked up on each click rather than cached, so it always belongs to
            // the current root.
            sDebuggingRoot.GetComponent<AITurnDebuggingComponent>().OnFieldClicked(targetEntity);
        }

        public static void OnMouseClick(IntVector2D cellPosition)
        {
            if (!IsActive)
            {
                return;
            }

            sDebuggingRoot.GetComponent<AITurnDebuggingComponent>().OnFieldClicked(cellPosition);
        }

        /// <summary>
        /// The clone is unparented; Create stores it as the root and Destroy removes it.
        /// </summary>
        private static GameObject InstantiateDebuggingPrefab()
        {
            return UnityEngine.Object.Instantiate(sDebuggingPrefab);
        }

        /// <summary>
        /// Each Instantiate helper returns a new unparented clone of a cached prefab. The caller
        /// places it and owns it.
        /// </summary>
        public static GameObject InstantiateFieldPrefab()
        {
            return UnityEngine.Object.Instantiate(FieldPrefab);
        }

        public static GameObject InstantiateChosenPrefab()
        {
            return UnityEngine.Object.Instantiate(ChosenPrefab);
        }

        public static GameObject InstantiateSelectedPrefab()
        {
            return UnityEngine.Object.Instantiate(SelectedPrefab);
        }

        public static GameObject InstantiateOwnAgentPositionPrefab()
        {
            return UnityEngine.Object.Instantiate(OwnAgentPositionPrefab);
        }

        public static GameObject InstantiateOtherAgentPositionPrefab()
        {
            return UnityEngine.Object.Instantiate(OtherAgentPositionPrefab);
        }

        public static GameObject InstantiateFriendlyAgentPositionPrefab()
        {
            return UnityEngine.Object.Instantiate(FriendlyAgentPositionPrefab);
        }

        public static GameObject InstantiateEnemyAgentPositionPrefab()
        {
            return UnityEngine.Object.Instantiate(EnemyAgentPositionPrefab);
        }

        public static GameObject InstantiateSquadMemberPositionPrefab()
        {
            return UnityEngine.Object.Instantiate(SquadMemberPositionPrefab);
        }

        public static GameObject InstantiateSquadLeaderPositionPrefab()
        {
            return UnityEngine.Object.Instantiate(SquadLeaderPositionPrefab);
        }

        public static GameObject InstantiateLastKnownPositionPrefab()
        {
            return UnityEngine.Object.Instantiate(LastKnownPositionPrefab);
        }

        public static GameObject InstantiatePoISoundPrefab()
        {
            return UnityEngine.Object.Instantiate(PoISoundPrefab);
        }

        public static GameObject InstantiatePoICorpsePrefab()
        {
            // Clones the object point-of-interest marker.
            return UnityEngine.Object.Instantiate(PoIObjectPrefab);
        }

        public static GameObject InstantiatePoIFarEnemyrefab()
        {
            return UnityEngine.Object.Instantiate(PoIFarEnemyPrefab);
        }

        public static GameObject InstantiateLspFarEnemyPrefab()
        {
            return UnityEngine.Object.Instantiate(LspFarEnemyPrefab);
        }

        public static GameObject InstantiateLspNoisePrefab()
        {
            return UnityEngine.Object.Instantiate(LspNoisePrefab);
        }

        public static GameObject InstantiatePoIUnknownPrefab()
        {
            return UnityEngine.Object.Instantiate(PoIUnknownPrefab);
        }

        public static GameObject InstantiateAreaOfInterestFieldPrefab()
        {
            return UnityEngine.Object.Instantiate(AreaOfInterestFieldMarkerPrefab);
        }

        public static GameObject InstantiateInfoTextPrefab()
        {
            return UnityEngine.Object.Instantiate(InfoTextPrefab);
        }

        public static GameObject InstantiateInfoButtonPrefab()
        {
            return UnityEngine.Object.Instantiate(InfoButtonPrefab);
        }

        public static GameObject InstantiateInfoTogglePrefab()
        {
            return UnityEngine.Object.Instantiate(InfoTogglePrefab);
        }

        public static GameObject InstantiateTurnSwitchPrefab()
        {
            return UnityEngine.Object.Instantiate(TurnSwitchPrefab);
        }

        public static GameObject InstantiateGuardPointPrefab()
        {
            return UnityEngine.Object.Instantiate(GuardPointPrefab);
        }

        public static GameObject InstantiatePatrolPointPrefab()
        {
            return UnityEngine.Object.Instantiate(PatrolPointPrefab);
        }

        /// <summary>
        /// SetParent keeps the world pose by default, so the local position, scale and rotation are
        /// reset afterwards to put the element at the parent's origin with the parent's scale.
        /// </summary>
        public static TurnResultSwitchComponent SetTurnSwitch(Transform transform, string label)
        {
            var go = InstantiateTurnSwitchPrefab();
            go.transform.SetParent(transform);
            go.transform.localPosition = UnityEngine.Vector3.zero;
            go.transform.localScale = UnityEngine.Vector3.one;
            go.transform.localRotation = UnityEngine.Quaternion.identity;
            // The prefab must carry a TurnResultSwitchComponent, and its Label text is set to the
            // given label.
            var select = go.GetComponent<TurnResultSwitchComponent>();
            select.Label.text = label;
            return select;
        }

        /// <summary>
        /// Same placement as SetTurnSwitch, then label and content are passed to Set. An inactive
        /// entry has both texts greyed after Set; an active one keeps the prefab's colours.
        /// </summary>
        public static InfoTextComponent AddInfoText(Transform transform, string label, string content, bool active = true)
        {
            var go = InstantiateInfoTextPrefab();
            go.transform.SetParent(transform);
            go.transform.localPosition = UnityEngine.Vector3.zero;
            go.transform.localScale = UnityEngine.Vector3.one;
            go.transform.localRotation = UnityEngine.Quaternion.identity;
            var element = go.GetComponent<InfoTextComponent>();
            element.Set(label, content);
            if (!active)
            {
                element.Content.color = Color.gray;
                element.Label.color = Color.gray;
            }
            return element;
        }

        /// <summary>
        /// The action is handed to the button component through Set, and inactive buttons get grey
        /// label and text but still receive the action.
        /// </summary>
        public static InfoButtonComponent AddInfoButton(Transform transform, string label, string content, Action action, bool active = true)
        {
            var go = InstantiateInfoButtonPrefab();
            go.transform.SetParent(transform);
            go.transform.localPosition = UnityEngine.Vector3.zero;
            go.transform.localScale = UnityEngine.Vector3.one;
            go.transform.localRotation = UnityEngine.Quaternion.identity;
            var button = go.GetComponent<InfoButtonComponent>();
            button.Set(label, content, action);
            if (!active)
            {
                button.Text.color = Color.gray;
                button.Label.color = Color.gray;
            }
            return button;
        }

        /// <summary>
        /// Unlike the text and button helpers, the active flag is passed to the toggle component's
        /// SetActive instead of being applied as a grey colour here. The action and update
        /// delegates go to Set unchanged.
        /// </summary>
        public static InfoToggleComponent AddInfoToggle(Transform transform, string label, Action<bool> action, Func<bool, bool> update, bool active = true)
        {
            var go = InstantiateInfoTogglePrefab();
            go.transform.SetParent(transform);
            go.transform.localPosition = UnityEngine.Vector3.zero;
            go.transform.localScale = UnityEngine.Vector3.one;
            go.transform.localRotation = UnityEngine.Quaternion.identity;
            var element = go.GetComponent<InfoToggleComponent>();
            element.Set(label, action, update);
            element.SetActive(active);
            return element;
        }

        

    }
}
