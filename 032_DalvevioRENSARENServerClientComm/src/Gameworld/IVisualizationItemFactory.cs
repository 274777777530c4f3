/*
 * Declares the contract through which game logic obtains visual effects for entities, the camera,
 * animation, audio, inventory, the world map and UI, without depending on how they are built. Most
 * members take game-side values such as Entity, IntVector2D grid positions, status modifications
 * and text references, and return an IVisualizationItem object to the caller. A smaller group
 * returns void and hands nothing back, so any effect of those calls is left entirely to the
 * implementation. The interface holds no state and declares no required call order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using Dalvevio.Audio.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using Dalvevio.Unity.Implementations.Debugging;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using Vector3D = RENSAREN.Core.Compatibility.Math.Vector3D;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using TileEffect = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TileEffect;

    /// <summary>
    /// Members returning IVisualizationItem give the caller an object to hold. Members returning
    /// void give the caller nothing to hold or sequence; these are AddSkillEndItem, the Publish
    /// methods, Bark, StartConversation, WaitForDebugKey, PushVisualPosition, CreateRestartPoint
    /// and the three AI agent turn methods.
    /// </summary>
    public interface IVisualizationItemFactory
    {

        IVisualizationItem CreateCharacterSpawnItem(CharacterSpawnVisualizationData agentSpawnVisualizationData);

        /// <summary>
        /// Same parameters as PublishGameworldStatusValueUpdate, but this one returns an item.
        /// CreateStatusValueUpdate takes the same two types in reverse order (entity first), so the
        /// three must not be swapped by argument position.
        /// </summary>
        IVisualizationItem CreateGameworldStatusValueUpdate(StatusValueModification modification, Entity activeEntity);

        /// <summary>
        /// Carries both targetPosition and originalTargetPosition, so a caller can pass two
        /// different tiles when the target has moved from the one first chosen. The Guid is
        /// supplied by the caller rather than generated here.
        /// </summary>
        IVisualizationItem CreateTimelineVisualization(Guid id, Entity source, Entity target, IntVector2D targetPosition, IntVector2D originalTargetPosition, string timelinePrefab, ITimelineCalculationContext context);

        /// <summary>
        /// Defaults callbackWaitForFinish to true, while the position-based overload defaults it to
        /// false. A call relying on the default therefore gets a different value depending on
        /// whether an Entity or an IntVector2D is passed.
        /// </summary>
        IVisualizationItem CreateFloatingTextVisualizationItem(Entity entity, string text, string style, bool callbackWaitForFinish = true);

        IVisualizationItem CreateGameplaypropertiesChangesUpdateVisualStateVisualizationItem(Entity target);

        IVisualizationItem CreateVisualGameObjectUpdate(IdentifiableGameObjectChange change);

        /// <summary>
        /// Overloaded with a version taking team numbers directly, so a caller holding only the
        /// winning team ids need not build a VictoryEvaluationResult.
        /// </summary>
        IVisualizationItem CreateMissionEndItem(VictoryEvaluationResult victoryEvaluationResult);

        IVisualizationItem CreateMissionEndItem(IEnumerable<int> victoriousTeams);

        IVisualizationItem CreateWeaponSwitchVisualizationItem(Entity target, Entity weapon);

        /// <summary>
        /// Returns an item despite lacking the Create prefix its neighbours use.
        /// </summary>
        IVisualizationItem UpdateWeaponAnchorsVisualizationItem(Entity target);

        IVisualizationItem CreateActivationDeactivationUpdate(Entity target);

        /// <summary>
        /// isInterruptable and earlyExitDistance recur in the other camera moves and in
        /// CreatePopCameraSnapshotVisualizationItem. The signature places no range on
        /// earlyExitDistance.
        /// </summary>
        IVisualizationItem CreateCameraMoveToPositionVisualizationItem(CameraTargetPosition targetPosition, IScreenBorder border, bool isInterruptable, float earlyExitDistance);

        /// <summary>
        /// Identical to the position-only move except for the added Vector3D orientation.
        /// </summary>
        IVisualizationItem CreateCameraMoveToPositionAndRotationVisualizationItem(CameraTargetPosition targetPosition, Vector3D orientation, IScreenBorder border, bool isInterruptable, float earlyExitDistance);

        IVisualizationItem CreateCameraSkillExecution(Activity skill, Entity source, Entity target, IntVector2D targetPosition);

        IVisualizationItem CreateCameraMoveToAndFollowTargetVisualizationItem(Entity entity);

        IVisualizationItem CreateCameraMoveToTargetVisualizationItem(Entity entity, IScreenBorder border, bool isInterruptable, float earlyExitDistance);

        IVisualizationItem CreateCameraFitPositionsIntoFrustumVisualizationItem(Vector3D sourcePosition, Vector3D targetPosition,
            IScreenBorder border, CameraMovementType movementType);

        /// <summary>
        /// Both trailing parameters are optional. For example, CreateDelayVisualizationItem(1.5f)
        /// is the same call as CreateDelayVisualizationItem(1.5f, false, null).
        /// </summary>
        IVisualizationItem CreateDelayVisualizationItem(float delayInSeconds, bool onlyAffectsOwnedEntities = false, Entity entity = null);

        IVisualizationItem CreateMovementVisualizationItem(AgentMovementVisualizationEvent agentMovementVisualizationEvent);

        IVisualizationItem CreateWaitForMovementEndVisualizationItem();

        /// <summary>
        /// The string guid is the only argument DestroyVisualGameObjectVisualizationItem accepts.
        /// It is therefore the only value a later call can use to refer to what is created here.
        /// </summary>
        IVisualizationItem CreateVisualGameObjectVisualizationItem(string guid, string prefabPath, IntVector2D position);

        IVisualizationItem DestroyVisualGameObjectVisualizationItem(string guid);

        IVisualizationItem CreateFinallyHideCharacterVisualizationItem(Entity entity);

        IVisualizationItem CreateSimpleDeathAnimationVisualizationItem(Entity actor);

        IVisualizationItem CreateIdentifiableComponentFunctionCall(string target, bool ignoreTarget, IIdentifiableComponentFunctionCall functionCall);

        IVisualizationItem CreateDetectionSystemUpdateItem(PerceptionResult perceptionResult);

        IVisualizationItem CreateStartRestingVisualizationItem();

        IVisualizationItem CreateEndRestingVisualizationItem();

        /// <summary>
        /// With no arguments this passes checkForVictory = true and delay = 4.5f.
        /// </summary>
        IVisualizationItem CreateReturnToWorldMapVisualizationItem(bool checkForVictory = true, float delay = 4.5f);

        /// <summary>
        /// The only member that takes an IVisualizationItem as input instead of producing one. It
        /// returns nothing, so the caller keeps no handle from it.
        /// </summary>
        void AddSkillEndItem(IVisualizationItem item);

        IVisualizationItem CreateCoverUpdateVisualizationItem(Entity entity, ICoverType coverType);

        IVisualizationItem CreateStateChange(Entity target, StateChanges changes);

        IVisualizationItem CreateBodyPickUpVisualizationItem(Entity source, Entity target);

        /// <summary>
        /// Void counterpart of CreateVisuallyUnEquipWeaponVisualization, with the same Entity
        /// parameter. The re-equip pair below follows the same pattern.
        /// </summary>
        void PublishVisuallyUnEquipWeaponVisualization(Entity target);

        void PublishVisuallyReEquipWeaponVisualization(Entity target);

        IVisualizationItem CreateVisuallyEndSkill(Entity target);

        IVisualizationItem CreateBodyDropDownVisualizationItem(Entity source, Entity target, Vector3D worldCoordinates);

        IVisualizationItem CreateMovementSpeedChangeVisualization(Entity target, float animationSpeed);

        IVisualizationItem CreateLootWindow(Entity source, Entity lootedEntity);

        IVisualizationItem CreateMultiLootWindow(Entity source, Entity lootedEntity);

        /// <summary>
        /// Void counterpart of CreateWaitForDebugKey, which returns an item instead.
        /// </summary>
        void WaitForDebugKey();

        /// <summary>
        /// aiAgent is typed as object, so the compiler checks nothing about it. Any implementation
        /// needing a specific type must cast, and a mismatch surfaces only at run time.
        /// </summary>
        void AIAgentTurnVisualization(object aiAgent, Vector2D cameraPosition);

        void DestroyAIAgentTurnVisualization();

        void CreateAIAgentTurnVisualization(object aiAgent);

        IVisualizationItem CreateWaitForDebugKey();

        IVisualizationItem CreateAlertVisualizationItem(Entity entity, string textReference);

        IVisualizationItem CreateDialogueVisualizationItem(Entity source, IntVector2D sourcePosition,
            Entity target, string textReference, string textParameter);

        /// <summary>
        /// chance is a plain int. The signature does not restrict its range, and the same holds for
        /// CreateGlobalBarkVisualizationItem.
        /// </summary>
        IVisualizationItem CreateBarkVisualizationItem(Entity entity, string textReference, int chance);

        void Bark(Entity entity, string conversation);

        IVisualizationItem CreateVisuallyUnEquipWeaponVisualization(Entity target);

        IVisualizationItem CreateVisuallyReEquipWeaponVisualization(Entity target);

        IVisualizationItem CreateBulletSimulationVisualization(IntVector2D position, Color color, MarkerType markerType);

        IVisualizationItem DestroyBulletSimulationVisualization();

        /// <summary>
        /// registerInConstructor defaults to true when omitted.
        /// </summary>
        IVisualizationItem CreateWaitForAnimationEvent(Entity entity, string eventName, bool registerInConstructor = true);

        IVisualizationItem CreateVisualStealthModeUpdateItem(Entity entity, bool isConcealed);

        /// <summary>
        /// A List is a reference type, so the caller's own list object is passed, not a snapshot of
        /// its contents.
        /// </summary>
        IVisualizationItem CreateUpdateStatusEffectsVisualizationItem(Entity entity, List<StatusEffectComponent> currentStatusEffects);

        IVisualizationItem CreateChangeAnimatorParametersVisualization(Entity target, IEnumerable<IAnimatorChange> changes);

        IVisualizationItem CreateSetAimingVisualization(Entity target, bool isAiming);

        IVisualizationItem CreateUnarmedOverrideLayerVisualization(Entity target, AnimatorLayerOperation operation);

        IVisualizationItem CreateInstantMoveToVisualization(Entity target, IntVector2D targetPosition);

        IVisualizationItem CreateRotateToDirectionVisualizationItem(Entity target, IntVector2D lookDirection);

        /// <summary>
        /// textParameter is optional here and defaults to null. CreateDialogueVisualizationItem, by
        /// contrast, requires it.
        /// </summary>
        void StartConversation(Entity source, Entity target, string textReference, string textParameter = null);

        void PublishGameworldStatusValueUpdate(StatusValueModification modification, Entity activeEntity);

        void PublishRotateToDirection(Entity entity, IntVector2D viewDirection);

        /// <summary>
        /// Takes an Action delegate. The parameter type does not exclude null.
        /// </summary>
        IVisualizationItem CreateContinueEndTurn(Action continueOrEndTurn);

        void PublishHealthStateUpdate(Entity entity, IStateDefinition newState);

        void PublishConsciousnessStateUpdate(Entity entity, IStateDefinition newState);

        void PublishAfflictionUpdate(Entity entity);

        /// <summary>
        /// States are identified by plain int ids throughout this group of four members. Nothing in
        /// the signatures ties an id to a particular entity.
        /// </summary>
        IVisualizationItem CreateSetInteractiveObjectStateVisible(Entity entity, int stateId, bool visible);

        IVisualizationItem ClearAllInteractiveObjectStates(Entity entity);

        IVisualizationItem CreateInitializeInteractiveObjectState(Entity entity, int currentState);

        IVisualizationItem CreateInteractiveObjectTransition(Entity entity, int oldState, int newStateId);

        IVisualizationItem CreateCameraStopVisualizationItem();

        IVisualizationItem CreateDespawnWorldMapAgentVisualizationItem(Entity target);

        /// <summary>
        /// TileEffect in this group resolves to the alias declared at the top of the namespace,
        /// which is the GameLogic.Components type. It does not resolve to a same-named type from
        /// the other imported namespaces.
        /// </summary>
        IVisualizationItem CreateAoETileVisualizationItem(Entity entity, IntVector2D position);

        /// <summary>
        /// Takes a second position, tileEffectOrigin, alongside the tile being reached, so a caller
        /// passes both.
        /// </summary>
        IVisualizationItem SpreadAoETileVisualizationItem(Entity entity, IntVector2D position, IntVector2D tileEffectOrigin);

        IVisualizationItem CreateAoETilesExpiredVisualizationItem(Entity entity, List<TileEffect> expiredTiles);

        IVisualizationItem CreatePushAnimationSpeedVisualization(Entity entity);

        IVisualizationItem CreateStartSkillVisualization(Entity source, int skillId, bool shouldExplicitlyPerformVisible);

        /// <summary>
        /// sideStepDirection is nullable, so a caller can pass null to give no direction. Four bool
        /// parameters follow one another, and the compiler cannot catch two of them being passed in
        /// the wrong order.
        /// </summary>
        IVisualizationItem CreateSideSteppingVisualization(Entity source, Vector3D sourcePosition,
            Vector3D targetWorldPosition, Vector3D? sideStepDirection, bool isAiming, bool forceNewSideStepping,
            bool useExplicitSideStepExit, bool isOverwatch);

        /// <summary>
        /// Also ends with four adjacent bools, so argument order is not type-checked; named
        /// arguments avoid mix-ups.
        /// </summary>
        IVisualizationItem CreateLeaveSideSteppingVisualization(Entity source, Vector3D position, ICoverType coverType, bool forceLeaveSideStepping, bool alwaysExecuteLeaveSideStep, bool shouldCrouch);

        IVisualizationItem CreateNoiseVisualizationItem(string prefab, IntVector2D position);

        IVisualizationItem CreatePushCameraSnapshotVisualizationItem();

        /// <summary>
        /// Pairs with CreatePushCameraSnapshotVisualizationItem, which takes no parameters.
        /// </summary>
        IVisualizationItem CreatePopCameraSnapshotVisualizationItem(bool ignoreSnapshot, PopCameraSnapshotConfig snapshotConfig, bool isInterruptable, float earlyExitDistance);

        IVisualizationItem AddOrAdjustVisualEntityTag(Entity entity, string reference, string smallReference);

        IVisualizationItem CreateWaitForAnyKey();

        IVisualizationItem CreateDetectionLineVisualizationItem(Entity source, Entity target);

        IVisualizationItem CreateRemoveDetectionLinesVisualizationItem(Entity entity);

        /// <summary>
        /// callbackWaitForFinish defaults to false here, unlike the Entity overload above.
        /// </summary>
        IVisualizationItem CreateFloatingTextVisualizationItem(IntVector2D position, string text, string style, bool callbackWaitForFinish = false);

        /// <summary>
        /// teleport defaults to false. The start node is passed as a string id while the target
        /// node is passed as an Entity.
        /// </summary>
        IVisualizationItem CreateNodeMovementVisualization(Entity agentToMove, string startingGraphNodeID, Entity targetNode, bool teleport = false);

        void PublishLoadLevelVisualizationItem(string levelName);

        IVisualizationItem CreateWorldMapAgentViewUpdateItem(Entity entity);

        IVisualizationItem CreateWorldMapNodeUpdateVisualizationItem(Entity nodeEntity);

        IVisualizationItem CreateWorldMapNodeGraphPathfindingVisualizationItem();

        IVisualizationItem CreateAnimationFloatTweenParameterVisualizationItem(AnimatorParameterFloat parameter, float to, float duration, Entity entity);

        IVisualizationItem CreateInventorySlotUpdateVisualizationItem(Entity entity, Slot slot);

        IVisualizationItem CreateInventoryItemUpdateVisualizationItem(Entity item);

        IVisualizationItem CreateInventoryUpdateVisualizationItem(Entity entity);

        IVisualizationItem CreateInventoryPickItemVisualizationItem(Entity item, Entity owner);

        IVisualizationItem CreateLazyInventoryVisualEntityItem(Entity entity);

        /// <summary>
        /// instant defaults to false.
        /// </summary>
        IVisualizationItem CreateUpdateDayNightCycleVisualizationItem(float timeOfDay, bool instant = false);

        IVisualizationItem CreateAddEntityToPlayerBattleCharactersVisualizationItem(Entity entity);

        IVisualizationItem CreateUpdateCharacterControllableByPlayerVisualizationItem(Entity entity);

        IVisualizationItem CreateMultiLootVisualEntityItem(Entity entity);

        IVisualizationItem CreateDestroyAllVisualEntityVisualizationItem(Entity target);

        IVisualizationItem CreateDestroyWorldObjectVisualEntityItem(Entity target);

        IVisualizationItem CreateTriggerAudioGlobalEventVisualizationItem(List<AudioGlobalEvent> events);

        IVisualizationItem CreateTriggerAudioGameobjectEventVisualizationItem(Entity target, List<AudioGameobjectEvent> events);

        /// <summary>
        /// The generic T binds the parameter to its value at compile time. For example, an
        /// AudioGameobjectParameter&lt;float&gt; accepts only a float value.
        /// </summary>
        void PublishSetGameobjectAudioParameter<T>(Entity entity, AudioGameobjectParameter<T> parameter, T value);

        IVisualizationItem CreateGlobalBarkVisualizationItem(string textReference, int chance);

        IVisualizationItem CreateChangeRageStateAnimatorVisualization(Entity target, bool state);

        IVisualizationItem CreateSetAudioGameObjectParametersVisualization(Entity target, AudioParameterList audioParameters);

        IVisualizationItem CreateDisableWeaponOverridesVisualizationItem(Entity target);

        IVisualizationItem CreateReenableWeaponOverridesVisualization(Entity target);

        IVisualizationItem CreateVisualOverwatchUpdateItem(Entity entity);

        IVisualizationItem CreateAllowEquippedWeaponVisualization(Entity target, bool allow);

        IVisualizationItem CreateEquipGearVisualization(Entity entity, Entity item);

        /// <summary>
        /// The only member that returns a bool, making it the interface's sole query.
        /// </summary>
        bool IsVisualEntityInvisible(Entity entity);

        IVisualizationItem CreateSetDefaultOutlineVisualizationItem(Entity target);

        IVisualizationItem CreateRemoveOutlineVisualizationItem(Entity target);

        IVisualizationItem CreateBattleObjectivesStateUpdateVisualizationItem(BattleObjectiveStateComponent component);

        IVisualizationItem CreateSetStanceInCharacterControllerVisualizationItem(Entity target, int stance);

        IVisualizationItem CreateSetUnityEntityControllerLayerVisualizationItem(Entity entity, string layerName);

        IVisualizationItem CreateSetDeadOrUnconsciousAnimationParameters(Entity target, bool isUnconscious, bool isDead);

        IVisualizationItem CreateSetSelectedDecoyItem(Entity entity, Entity item);

        IVisualizationItem CreateUnregisterEntityVisualizationItem(Entity entity);

        IVisualizationItem CreateSwitchToValidMercVisualizationItem();

        IVisualizationItem CreateLosVisualizationItem(Entity source, IntVector2D endPosition, ILineOfSightResult result);

        /// <summary>
        /// Taking a HashSet means each entity can appear at most once in groupMembers.
        /// </summary>
        IVisualizationItem CreateValidateEntityOrientationVisualizationItem(HashSet<Entity> groupMembers);

        IVisualizationItem CreateStartLoadedGameVisualizationItem(bool currentGroupIsAIControlled);

        IVisualizationItem CreateDespawnVisualEntityVisualizationItem(Entity entity, bool canBeReactivated);

        IVisualizationItem CreateTutorialMessageVisualizationItem(string tutorialIdentifier);

        IVisualizationItem CreateGameOutroVisualizationItem();

        IVisualizationItem CreateSetIdleBarkEnabledVisualizationItem(Entity target, bool enabled);

        IVisualizationItem CreateSetCharacterAllowToCrouchVisualizationItem(Entity target, bool isAllowedToCrouch);

        IVisualizationItem CreateSetShowStepSoundVisualizationVisualizationItem(Entity target, bool showStepSoundVisualization);

        IVisualizationItem CreatePushCinematicScopeVisualizationItem(bool enabled);

        /// <summary>
        /// Entity comes first and the modification second, the reverse of
        /// CreateGameworldStatusValueUpdate.
        /// </summary>
        IVisualizationItem CreateStatusValueUpdate(Entity entity, StatusValueModification statusValueChanged);

        IVisualizationItem CreateSelectLastMercenaryStoryboard(Entity entity);

        IVisualizationItem CreateWaitForAllPlayer();

        void PushVisualPosition(Entity entity, IntVector2D targetPosition);

        IVisualizationItem CreateUpdatePrefabVisualizationItem(Entity entity);

        IVisualizationItem CreateUpdateWeaponModsVisualizationItem(Entity weapon);

        IVisualizationItem CreateOptionsMenuVisualizationItem(Entity entity);

        IVisualizationItem CreateCloseOptionsMenuVisualizationItem(Entity target);

        IVisualizationItem CreateCloseLootWindowVisualizationItem(Entity target);

        IVisualizationItem CreateAttachSpecialBehaviourVisualizationItem(Entity target, string behaviour, bool attachBehaviour);

        /// <summary>
        /// Returns an item even though its name reads like a setter.
        /// </summary>
        IVisualizationItem SetIsBusy(bool isBusy);

        IVisualizationItem CreateResetAimingPositionVisualizationItem(Entity target);
        /// <summary>
        /// Returns void despite the Create prefix, so no item comes back to the caller.
        /// </summary>
        void CreateRestartPoint();
    }
}
