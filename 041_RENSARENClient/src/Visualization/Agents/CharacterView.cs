/*
 * Wraps one game entity's Unity character controller and passes each visual request on to its
 * registered weapon and gear loadouts, so that the character's own loadouts and any copies from
 * CopyLoadoutsTo or UpdatePrefab stay in step. The constructor builds the first weapon and gear
 * loadout and starts the character hidden. Initialize must follow, because it stores the view
 * models used by the Visibility setter, SelectCurrentWeapon and the health-state handler, and
 * binds marker and health changes to private handlers. Visibility flows from the controller to the
 * loadouts and the character view model. Markers are created only on the first request to show
 * them, and the snapshot, mission-start and bark-pause flags together decide when idle barks
 * resume.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Effects;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.Utilities;
using RENSAREN.Client.ViewModels;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.CharacterControls;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Utilities;
using RENSAREN.UnityCommons.LevelDesignScripts;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
    [IgnoreForCoverage]
    public class CharacterView : IVisualEntity, ISkillVisualEntity, IGenericVisualEntity, IDisposable, ISnapshotable<IGenericVisualEntitySnapshot>, IInventoryVisualEntity, IBarkVisualEntity, ILoadoutVisualEntity, IVisualGameworldPropertiesUpdater
    {
        /// <summary>
        /// Resource paths of the marker prefabs that ShowMarker loads through ObjectMarker.Create.
        /// </summary>
        private const string ENEMY_TARGET_MARKER = "GUI/Missiongameplay/EnemyTile";
        private const string ALLY_TARGET_MARKER = "GUI/Missiongameplay/AllyTile";
        private const string SELECTION_MARKER = "GUI/Missiongameplay/CharacterTile";
        /// <summary>
        /// Local height above the character's transform at which every marker is placed.
        /// </summary>
        private const float MARKER_OFFSET_Y = 0.02f;
        /// <summary>
        /// Markers stay null until the first request to show them; ShowMarker creates them, and
        /// PropagateCharacterVisibility only touches markers that already exist.
        /// </summary>
        private ObjectMarker mAllyargetMarker;
        private ObjectMarker mEnemyTargetMarker;
        private ObjectMarker mInFieldOfViewMarker;
        private ObjectMarker mSelectionMarker;
        /// <summary>
        /// Set by OnFinallyHide; once true, PropagateCharacterVisibility ignores every later call.
        /// </summary>
        private bool mFinallyHideOverride;
        /// <summary>
        /// True after PauseIdleBarks; while it is set, Bark drops any text reference containing
        /// "idle".
        /// </summary>
        private bool mBarksPaused;
        /// <summary>
        /// Gate for ResumeIdleBarks, so idle barks cannot restart before
        /// SetMissionStartState(true).
        /// </summary>
        private bool mMissionStartUpFinished;
        /// <summary>
        /// Set by ApplySnapshot so that SetMissionStartState(true) does not resume idle barks for a
        /// view restored from a snapshot.
        /// </summary>
        private bool mSnapshotApplied;
        private IScene mScene;

        protected BindingRepository Bindings { get; set; }

        /// <summary>
        /// Null when no controller is set, so callers that dereference it (Bark, ShowMarker, the
        /// health-state handler, AttachSpecialBehaviour) need a live controller.
        /// </summary>
        private GameObject GameObject
        {
            get
            {
                if (CharacterController == null)
                    return null;

                return CharacterController.GameObject;
            }
        }

        /// <summary>
        /// Index 0 is treated as the source loadout by GetSnapshot, UpdatePrefab and
        /// CopyLoadoutsTo, so the list must not be empty; later entries are copies bound to other
        /// controllers.
        /// </summary>
        private readonly List<CharacterWeaponLoadout> mCharacterWeaponLoadouts = new List<CharacterWeaponLoadout>();

        private readonly List<VisualGearLoadout> mVisualGearLoadouts = new List<VisualGearLoadout>();

        /// <summary>
        /// Line objects held by this view until RemoveDetectionLines destroys them.
        /// </summary>
        private readonly List<GameObject> mDetectionLines = new List<GameObject>();

        /// <summary>
        /// Setting Visibility to Invisible here hides the controller and every registered loadout.
        /// CharacterViewModel is still null until Initialize, which is why the setter checks it.
        /// Without a NameComponent, DisplayName stays null.
        /// </summary>
        public CharacterView(Entity entity, IUnityEntityController unityCharacterController, RENSAREN.UnityCommons.ResourceLoading.IResourceLoader resourceLoader, IScene scene, IGameworldInstance gameworldInstance = null)
        {
            var nameComponent = default(NameComponent);
            if (entity.TryGetComponent(out nameComponent))
            {
                DisplayName = nameComponent.Name;
            }

            CharacterWeaponLoadout characterWeaponLoadout;
            VisualGearLoadout visualGearLoadout;
            CreateLoadouts(entity, unityCharacterController, resourceLoader, out characterWeaponLoadout, out visualGearLoadout, gameworldInstance);

            CharacterController = unityCharacterController;
            Register(characterWeaponLoadout);
            Register(visualGearLoadout);
            Entity = entity;

            CharacterController.CharacterView = this;
            Visibility = VisualEntityVisibility.Invisible;
            mScene = scene;
            CharacterController.SetMaterialRenderQueue(4000);
        }

        /// <summary>
        /// Reads the template reference and body type from the entity, defaulting to 0 and an empty
        /// gear path prefix when those components are absent, then builds one weapon loadout and
        /// one gear loadout for the given controller.
        /// </summary>
        private void CreateLoadouts(Entity entity, IUnityEntityController unityCharacterController, RENSAREN.UnityCommons.ResourceLoading.IResourceLoader resourceLoader, out CharacterWeaponLoadout characterWeaponLoadout, out VisualGearLoadout visualGearLoadout, IGameworldInstance gameworldInstance)
        {
            var templateReference = 0;
            var templateReferenceComponent = default(TemplateReferenceComponent);
            if (entity.TryGetComponent(out templateReferenceComponent))
            {
                templateReference = templateReferenceComponent.Reference;
            }

            var gearPathPrefix = string.Empty;

            var bodyType = 0;
            var bodyTypeComponent = default(BodyTypeComponent);
            if (entity.TryGetComponent(out bodyTypeComponent))
            {
                bodyType = bodyTypeComponent.Id;
                gearPathPrefix = bodyTypeComponent.GearPathPrefix;
            }

            characterWeaponLoadout = new CharacterWeaponLoadout(unityCharacterController, entity.HasComponent<IsPlayerAgentComponent>(), entity.GetComponent<BodyTypeComponent>(), null, gameworldInstance);
            // The lambda reads CharacterController when it runs rather than now, so it refreshes
            // whichever controller is current at that moment.
            visualGearLoadout = new VisualGearLoadout(unityCharacterController, resourceLoader, gearPathPrefix, templateReference, bodyType, () => {
                CharacterController.Components.Update();
            }, null);
        }

        /// <summary>
        /// Skips the bark when it is an idle bark while barks are paused, when the camera's
        /// cinematic scope is on, or when the character is hidden. Because &amp;&amp; binds tighter
        /// than ||, only the first test depends on the text.
        /// </summary>
        public void Bark(IGameworldInstance instance, string textReference)
        {
            if (textReference.Contains("idle") && mBarksPaused || mScene.MainCamera.CinematicScopeEnabled || Visibility == VisualEntityVisibility.Invisible)
                return;

            // The grid position comes from truncating world x and z. For example, (3.7, 0, -1.2)
            // becomes (3, -1), because the int cast rounds toward zero.
            var characterPosition = new IntVector2D((int)GameObject.transform.position.x, (int)GameObject.transform.position.z);
            instance.MetaSystemsContext.DialogueSystem.Bark(instance, textReference, Entity, characterPosition, GameObject.transform);
        }

        public IInventoryViewModel InventoryViewModel { get; private set; }

        /// <summary>
        /// The getter projects the controller's forward vector to 2D and normalizes it; the setter
        /// writes the 2D value back as a 3D forward direction.
        /// </summary>
        public Vector2D LookDirection
        {
            get
            {
                return Vector2D.Normalized(CharacterController.ForwardDirection.ToVector2D());
            }
            set
            {
                CharacterController.ForwardDirection = value.ToVector3();
            }
        }

        public ITargetZonesViewModel TargetZonesViewModel
        {
            get; private set;
        }

        public ISelectedItemViewModel SelectedItemViewModel
        {
            get; private set;
        }

        public IArmorViewModel ArmorViewModel
        {
            get; private set;
        }

        public ICharacterViewModel CharacterViewModel
        {
            get; private set;
        }

        public ISkillsViewModel SkillsViewModel { get; private set; }

        public ICharacterSceneTypeViewModel SceneTypeViewModel { get; private set; }

        public IUnityEntityController CharacterController
        {
            get; private set;
        }

        public IEntityViewModel EntityViewModel { get; private set; }

        public Entity Entity { get; }

        public Vector3 WorldPosition
        {
            get
            {
                return CharacterController.WorldPosition;
            }
        }

        /// <summary>
        /// Captures the controller state and only loadout 0's weapon-permission flag; ApplySnapshot
        /// reapplies that one flag to every loadout.
        /// </summary>
        public IGenericVisualEntitySnapshot GetSnapshot()
        {
            return new Visualization.Agents.Snapshots.CharacterViewSnapshot() {
                CharacterController = ((ISnapshotable<CharacterControllerSnapshot>)CharacterController).GetSnapshot(),
                AllowEquippedWeapon = mCharacterWeaponLoadouts[0].AllowedToEquipWeapon
            };
        }

        /// <summary>
        /// A snapshot of another type, or null, is logged as an error and ignored; for null, the ?.
        /// operator makes the actual-type name empty. Otherwise the controller state is restored
        /// first, then the weapon permission, and mSnapshotApplied blocks the idle-bark resume in
        /// SetMissionStartState.
        /// </summary>
        public void ApplySnapshot(IGenericVisualEntitySnapshot snapshot)
        {
            var characterViewSnapshot = snapshot as Snapshots.CharacterViewSnapshot;
            if (characterViewSnapshot == null)
            {
                Logger.Default.Error(string.Format("{0}.{1}(): Expected type '{2}', Actual type '{3}'", "CharacterView", "ApplySnapshot", "CharacterViewSnapshot", snapshot?.GetType().Name));
                return;
            }

            ((ISnapshotable<CharacterControllerSnapshot>)CharacterController).ApplySnapshot(characterViewSnapshot.CharacterController);
            AllowEquippedWeapon(characterViewSnapshot.AllowEquippedWeapon);

            mSnapshotApplied = true;
        }

        /// <summary>
        /// Stores the view models and creates a TargetZonesViewModel for this entity. Bindings
        /// route the view model's marker and health values to ShowEnemyMarker, ShowAllyMarker,
        /// OnHealthUpdated and OnHealthStateUpdate.
        /// </summary>
        public void Initialize(ICharacterViewModel characterViewModel, ISelectedItemViewModel selectedItemViewModel, IArmorViewModel armorViewModel, ISkillsViewModel skillsViewModel, ICharacterSceneTypeViewModel sceneTypeViewModel, IInventoryViewModel inventoryViewModel, IEntityViewModel entityViewModel, IObservableValue<bool> isBusy)
        {
            EntityViewModel = entityViewModel;
            SceneTypeViewModel = sceneTypeViewModel;
            CharacterViewModel = characterViewModel;
            SelectedItemViewModel = selectedItemViewModel;
            TargetZonesViewModel = new TargetZonesViewModel(Entity);
            ArmorViewModel = armorViewModel;
            InventoryViewModel = inventoryViewModel;
            SkillsViewModel = skillsViewModel;

            Bindings = new BindingRepository();

            Bindings.Bind<bool>(characterViewModel.EnemyMarkerVisibility, ShowEnemyMarker);
            Bindings.Bind<bool>(characterViewModel.AllyTargetMarkerVisibility, ShowAllyMarker);
            Bindings.Bind<int>(characterViewModel.CurrentHealth, OnHealthUpdated);
            Bindings.Bind<int>(characterViewModel.HealthState, OnHealthStateUpdate);
            // Initialize runs after every Bind call, so the repository starts with all four
            // bindings registered.
            Bindings.Initialize();
        }

        public void PrepareWeapons(Entity[] weapons)
        {
            foreach (var loadout in mCharacterWeaponLoadouts)
            {
                loadout.PrepareWeapons(weapons);
            }
        }

        /// <summary>
        /// Each loadout gets its own finish callback from WaitForMultipleCallbacks, which holds the
        /// caller's callback; the using block disposes that helper once all loadouts have been
        /// started. UpdateWeapons runs right after, without waiting for those callbacks.
        /// </summary>
        public void SelectCurrentWeapon(Entity weapon, Action callback)
        {
            using (var multipleCallbacks = new WaitForMultipleCallbacks(callback))
            {
                foreach (var loadout in mCharacterWeaponLoadouts)
                {
                    loadout.SelectCurrentWeaponInHand(weapon, multipleCallbacks.FinishCallback());
                }
            }

            SelectedItemViewModel.UpdateWeapons();
        }

        public void VisuallyUnEquipWeapon()
        {
            foreach (var loadout in mCharacterWeaponLoadouts)
            {
                loadout.VisuallyUnEquipWeapon();
            }
        }

        public void VisuallyReEquipWeapon()
        {
            foreach (var loadout in mCharacterWeaponLoadouts)
            {
                loadout.VisuallyReEquipWeapon();
            }
        }

        /// <summary>
        /// Parents the target's object to an anchor on this character, named "carry_male" unless
        /// the target's body type gives a non-empty CarryAnchorName. Weapons are first disallowed
        /// in every loadout's hands, and the body is zeroed in local position and rotation so it
        /// sits exactly on the anchor.
        /// </summary>
        public void VisuallyPickUpBody(IVisualEntity target)
        {
            var targetObject = target.CharacterController.GameObject;

            var anchorName = "carry_male";

            BodyTypeComponent bodyTypeComponent;
            if (target.Entity.TryGetComponent(out bodyTypeComponent))
            {
                var specifiedAnchorName = bodyTypeComponent.CarryAnchorName;
                if (!string.IsNullOrEmpty(specifiedAnchorName))
                {
                    anchorName = specifiedAnchorName;
                }
            }

            foreach (var loadout in mCharacterWeaponLoadouts)
            {
                loadout.AllowWeaponInHand(false);
            }

            var socketObject = CharacterController.Anchors.Get(anchorName);
            targetObject.AttachToParent(socketObject);
            targetObject.transform.localPosition = Vector3.zero;
            targetObject.transform.localEulerAngles = Vector3.zero;
            // Marks the carried object as ignored for this controller's anchors, refreshes
            // components, and makes the target unpickable while it is carried.
            CharacterController.SetIgnoredAnchors(targetObject, true);
            CharacterController.Components.Update();
            target.CharacterController.SetPickable(false);
        }

        /// <summary>
        /// Reverses the hand and pickable state set by VisuallyPickUpBody, resets the target's
        /// local scale to one and refreshes both controllers' components.
        /// </summary>
        public void VisuallyDropDownBody(IVisualEntity target)
        {
            foreach (var loadout in mCharacterWeaponLoadouts)
            {
                loadout.AllowWeaponInHand(true);
            }

            target.CharacterController.GameObject.transform.localScale = Vector3.one;

            CharacterController.Components.Update();
            target.CharacterController.Components.Update();
            target.CharacterController.SetPickable(true);
        }

        public string DisplayName { get; }

        /// <summary>
        /// The getter reports only Visible or Invisible, from the controller's flag. The setter
        /// treats any value other than Invisible as visible, so InFieldOfView also shows the
        /// controller and loadouts, and it notifies the character view model once Initialize has
        /// set it.
        /// </summary>
        public VisualEntityVisibility Visibility
        {
            get
            {
                if (!CharacterController.Visible)
                    return VisualEntityVisibility.Invisible;
                return VisualEntityVisibility.Visible;
            }
            private set
            {
                var visible = value != VisualEntityVisibility.Invisible;
                CharacterController.Visible = visible;
                foreach (var loadout in mCharacterWeaponLoadouts)
                {
                    loadout.UpdateCharacterVisiblity(visible);
                }

                if (CharacterViewModel != null)
                {
                    CharacterViewModel.UpdateCharacterVisibility(visible);
                }
            }
        }

        /// <summary>
        /// Markers are shown only for exactly Visible: with InFieldOfView the character is shown
        /// but the selection and enemy markers are hidden. Markers not yet created are skipped.
        /// </summary>
        public void PropagateCharacterVisibility(VisualEntityVisibility newVisibility)
        {
            if (mFinallyHideOverride)
                return;

            Visibility = newVisibility;

            var visible = newVisibility == VisualEntityVisibility.Visible;

            if (mSelectionMarker != null)
            {
                mSelectionMarker.Visible = visible;
            }

            if (mEnemyTargetMarker != null)
            {
                mEnemyTargetMarker.Visible = visible;
            }
        }

        /// <summary>
        /// Propagates Invisible before setting the override, because PropagateCharacterVisibility
        /// returns early once the flag is on. After this, later PropagateCharacterVisibility calls
        /// have no effect and the colliders stay off.
        /// </summary>
        public void OnFinallyHide()
        {
            PropagateCharacterVisibility(VisualEntityVisibility.Invisible);
            CharacterController.SetAllColliders(false);
            mFinallyHideOverride = true;
        }

        public void MoveIntoCover(ICoverType cover, Action callback = null)
        {
            CharacterController.MoveIntoCover(cover, callback, true, true);
        }

        /// <summary>
        /// Hides first, while the controller still exists, because the Visibility setter writes to
        /// it; then disposes the controller and every weapon and gear loadout.
        /// </summary>
        public void Dispose()
        {
            Visibility = VisualEntityVisibility.Invisible;
            CharacterController.Dispose();
            foreach (var loadout in mCharacterWeaponLoadouts)
            {
                loadout.Dispose();
            }
            foreach (var loadout in mVisualGearLoadouts)
            {
                loadout.Dispose();
            }
        }

        /// <summary>
        /// Teleports through InstantMoveTo with an empty completion callback.
        /// </summary>
        public void SetPosition(IntVector2D gridPosition, Vector2D position, PathPositionProperties properties)
        {
            CharacterController.MovementControls.InstantMoveTo(gridPosition, position.ToVector3(), () => { }, properties);
        }

        public void AddDetectionLine(GameObject line)
        {
            mDetectionLines.Add(line);
        }

        /// <summary>
        /// Destroys every stored line, then clears the list so a later call does not destroy the
        /// same objects again.
        /// </summary>
        public void RemoveDetectionLines()
        {
            foreach (var line in mDetectionLines)
            {
                UnityEngine.Object.Destroy(line);
            }
            mDetectionLines.Clear();
        }

        public void DisableWeaponOverrides()
        {
            foreach (var loadout in mCharacterWeaponLoadouts)
            {
                loadout.DisableOverrides();
            }
        }

        public void ReenableWeaponOverrides()
        {
            foreach (var loadout in mCharacterWeaponLoadouts)
            {
                loadout.ReenableOverrides();
            }
        }

        public void AllowEquippedWeapon(bool allow)
        {
            foreach (var loadout in mCharacterWeaponLoadouts)
            {
                loadout.AllowEquippedWeapon(allow);
            }
        }

        /// <summary>
        /// Gear changes go to every registered gear loadout, including copies made by
        /// CopyLoadoutsTo or UpdatePrefab.
        /// </summary>
        public void EquipGear(Entity gear)
        {
            foreach (var loadout in mVisualGearLoadouts)
            {
                loadout.Equip(gear);
            }
        }

        public void UnequipGear(Entity gear)
        {
            foreach (var loadout in mVisualGearLoadouts)
            {
                loadout.UnEquip(gear);
            }
        }

        /// <summary>
        /// Sets a cyan outline when the value is InFieldOfView, and only in that state tells the
        /// controller not to disable rendering while invisible.
        /// </summary>
        private void InFieldOfViewOutlineUpdate(VisualEntityVisibility value)
        {
            if (value == VisualEntityVisibility.InFieldOfView)
            {
                CharacterController.Outline.Set(UnityEngine.Color.cyan);
            }

            CharacterController.SetRenderDisabledIfInvisible(value != VisualEntityVisibility.InFieldOfView);
        }

        /// <summary>
        /// Reads the state from the entity's HealthStateComponent rather than from the bound value;
        /// without such a component nothing happens.
        /// </summary>
        private void OnHealthStateUpdate(int healthState)
        {
            var healthComponent = default(HealthStateComponent);
            if (Entity.TryGetComponent(out healthComponent))
            {
                // For this one state id, the character view model is hidden and a GreyFliesSystem
                // on the character, if present, is enabled.
                if (healthComponent.CurrentState.Id == 1441905)
                {
                    CharacterViewModel.Hide(true);
                    var greyFliesSystem = GameObject.GetComponent<GreyFliesSystem>();
                    if (greyFliesSystem != null)
                    {
                        greyFliesSystem.enabled = true;
                    }
                }

                // Every state id, including that one, is passed to each loadout's hand pin
                // manager.
                foreach (var characterWeaponLoadout in mCharacterWeaponLoadouts)
                {
                    characterWeaponLoadout.HandPinManager.HealthState = healthComponent.CurrentState.Id;
                }
            }
        }

        /// <summary>
        /// The hand pin managers get the aiming flag before the controller starts its aiming
        /// change. AimAtTarget(false) is called afterwards, and only when aiming begins.
        /// </summary>
        public void SetAiming(bool isAiming, Action onFinished)
        {
            foreach (var characterWeaponLoadout in mCharacterWeaponLoadouts)
            {
                characterWeaponLoadout.HandPinManager.IsAiming = isAiming;
            }
            CharacterController.SetAiming(isAiming, onFinished);
            if (isAiming)
            {
                CharacterController.AimAtTarget(false);
            }
        }

        /// <summary>
        /// Moves this view onto a new controller. Copies of loadout 0 are built for it on the
        /// ActionRender layer and registered before the old loadouts are unregistered, because the
        /// copy constructors read index 0. CopyFrom runs while the old controller still exists, and
        /// only then is the old GameObject destroyed. Afterwards index 0 holds whichever loadout
        /// follows the removed one.
        /// </summary>
        public void UpdatePrefab(IUnityEntityController unityCharacterController)
        {
            var weaponLoadout = new CharacterWeaponLoadout(mCharacterWeaponLoadouts[0], unityCharacterController, Layer.ActionRender);
            var gearLoadout = new VisualGearLoadout(mVisualGearLoadouts[0], unityCharacterController, Layer.ActionRender);
            Register(weaponLoadout);
            Register(gearLoadout);
            unityCharacterController.CopyFrom(CharacterController);
            UnRegister(mCharacterWeaponLoadouts[0]);
            UnRegister(mVisualGearLoadouts[0]);
            UnityEngine.Object.Destroy(CharacterController.GameObject);
            CharacterController = unityCharacterController;
        }

        /// <summary>
        /// Has no effect until mission startup has finished, so barks paused during startup stay
        /// paused.
        /// </summary>
        public void ResumeIdleBarks()
        {
            if (mMissionStartUpFinished)
            {
                CharacterController.ResumeIdleBarks();
                mBarksPaused = false;
            }
        }

        public void PauseIdleBarks()
        {
            CharacterController.PauseIdleBarks();
            mBarksPaused = true;
        }

        /// <summary>
        /// Finishing startup resumes idle barks unless a snapshot was applied; passing false pauses
        /// them.
        /// </summary>
        public void SetMissionStartState(bool missionStartupFinished)
        {
            mMissionStartUpFinished = missionStartupFinished;

            if (mMissionStartUpFinished)
            {
                if (!mSnapshotApplied)
                    ResumeIdleBarks();
            }
            else
            {
                PauseIdleBarks();
            }
        }

        public void UpdateWeaponMods(Entity weapon)
        {
            foreach (var loadout in mCharacterWeaponLoadouts)
            {
                loadout.UpdateMods(weapon);
            }
        }

        /// <summary>
        /// Only "DrugCarrier" is recognized. Attaching adds the DrugCarrierBehaviour if it is
        /// missing, and detaching destroys it if present. A duplicate add, a remove of a missing
        /// component or an unknown name only logs a warning.
        /// </summary>
        public void AttachSpecialBehaviour(string behaviour, bool attachBehaviour)
        {
            if (behaviour == "DrugCarrier")
            {
                var behaviourComponent = GameObject.GetComponent<DrugCarrierBehaviour>();
                if (attachBehaviour)
                {
                    if (behaviourComponent == null)
                        GameObject.AddComponent<DrugCarrierBehaviour>();
                    else
                        Debug.LogWarning(string.Format("{0}: (ADD) Component {1} is already present on target!", nameof(AttachSpecialBehaviour), nameof(DrugCarrierBehaviour)));
                }
                else
                {
                    if (behaviourComponent != null)
                        UnityEngine.Object.Destroy(behaviourComponent);
                    else
                        Debug.LogWarning(string.Format("{0}: (REMOVE) Component {1} is not present on target!", nameof(AttachSpecialBehaviour), nameof(DrugCarrierBehaviour)));
                }
            }
            else
            {
                Debug.LogWarning(string.Format("{0}: Unknown component parameter '{1}'!", nameof(AttachSpecialBehaviour), behaviour));
            }
        }

        private void OnHealthUpdated(int currentHealth)
        {
        }

        /// <summary>
        /// With enable true, every rigidbody in the hierarchy, inactive ones included, becomes
        /// kinematic without gravity and every collider is switched off; false restores physics and
        /// colliders.
        /// </summary>
        private void EnableRigidBodiesKinematic(GameObject gameObject, bool enable)
        {
            var rigidBodies = gameObject.GetComponentsInChildren<Rigidbody>(true);
            var colliders = gameObject.GetComponentsInChildren<Collider>(true);
            foreach (var rigidBody in rigidBodies)
            {
                rigidBody.isKinematic = enable;
                rigidBody.useGravity = !enable;
            }
            foreach (var collider in colliders)
            {
                collider.enabled = !enable;
            }
        }

        private void ShowEnemyMarker(bool visible)
        {
            ShowMarker(visible, ref mEnemyTargetMarker, ENEMY_TARGET_MARKER);
        }

        private void ShowAllyMarker(bool visible)
        {
            ShowMarker(visible, ref mAllyargetMarker, ALLY_TARGET_MARKER);
        }

        /// <summary>
        /// A busy character never shows the selection marker, whatever visible says.
        /// </summary>
        private void ShowSelectionMarker(bool visible, bool isBusy)
        {
            ShowMarker(visible && !isBusy, ref mSelectionMarker, SELECTION_MARKER);
        }

        /// <summary>
        /// A marker is created only on the first request to show it, so hiding one that was never
        /// shown creates nothing. Enabled follows the request. Visible also requires the character
        /// to be exactly Visible, unless hideMarkerIfCharacterInvisible is false. The marker object
        /// is active only when both hold.
        /// </summary>
        private void ShowMarker(bool visible, ref ObjectMarker targetMarker, string markerPrefabPath, bool hideMarkerIfCharacterInvisible = true)
        {
            if (targetMarker == null)
            {
                if (visible)
                    targetMarker = ObjectMarker.Create(GameObject.transform, markerPrefabPath, new Vector3(0, MARKER_OFFSET_Y, 0));
                else
                    return;
            }

            targetMarker.Enabled = visible;
            targetMarker.Visible = !hideMarkerIfCharacterInvisible || Visibility == VisualEntityVisibility.Visible;
        }

        public void UpdateGameworldProperties(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.GameplayPropertiesComponent gameplayPropertiesComponent)
        {
        }

        /// <summary>
        /// The Register and UnRegister methods add or remove loadouts from the lists that every
        /// broadcast method iterates; List.Remove on a loadout that is not registered does nothing.
        /// </summary>
        public void Register(VisualGearLoadout gearLoadout)
        {
            mVisualGearLoadouts.Add(gearLoadout);
        }

        public void Register(CharacterWeaponLoadout weaponLoadout)
        {
            mCharacterWeaponLoadouts.Add(weaponLoadout);
        }

        public void UnRegister(VisualGearLoadout gearLoadout)
        {
            mVisualGearLoadouts.Remove(gearLoadout);
        }

        public void UnRegister(CharacterWeaponLoadout weaponLoadout)
        {
            mCharacterWeaponLoadouts.Remove(weaponLoadout);
        }

        /// <summary>
        /// Clones loadout 0 onto another controller at the given layer, and keeps the clones
        /// receiving this view's calls until the returned object is disposed, which unregisters
        /// them.
        /// </summary>
        public IDisposable CopyLoadoutsTo(IUnityEntityController unityCharacterController, Layer layer)
        {
            var weaponLoadout = new CharacterWeaponLoadout(mCharacterWeaponLoadouts[0], unityCharacterController, layer);
            var gearLoadout = new VisualGearLoadout(mVisualGearLoadouts[0], unityCharacterController, layer);

            Register(weaponLoadout);
            Register(gearLoadout);

            return new DisposableAction(() => {
                UnRegister(weaponLoadout);
                UnRegister(gearLoadout);
            });
        }
    }
}
