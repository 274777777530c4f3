/*
 * Draws the marker that floats over one battle character: a panel anchored to the character's
 * head, with cloned icons for overwatch and suspicion, a grid of health points and a chance-to-hit
 * readout. Setup binds the character view model and the selection's skill mode to these parts,
 * then hides the template icon. The suspicion icon exists only for characters not controlled by
 * the local player. Selection changes trigger a selection bark and the stealth vignette when the
 * local player picks this character. Dispose detaches the event, releases the bindings and
 * destroys the cloned icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using VisualizationManager = RENSAREN.Client.Visualization.Campaign.VisualizationManager;
using RENSAREN.Client.ViewModels;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class EntityMarkerController : IDisposable
    {
        private const string UIANCHOR_HEAD = "_uiAnchor_head";
        private const string MARKER_BASEPATH = "UI/Textures/CharacterMarkers/";
        private const string MARKER_ACTIVECHARACTER = MARKER_BASEPATH + "Marker_ActiveCharacter";
        private const string MARKER_NPC = MARKER_BASEPATH + "Marker_NPC";
        private const string MARKER_HIDDEN = MARKER_BASEPATH + "Marker_Hidden";
        private const string MARKER_PLAYERDEFAULT = MARKER_BASEPATH + "Marker_PlayerDefault";
        private const string MARKER_SUSPICIONLEVEL1 = MARKER_BASEPATH + "Marker_Suspicion0";
        private const string MARKER_SUSPICIONLEVEL2 = MARKER_BASEPATH + "Marker_Suspicion1";
        private const string MARKER_VALIDTARGET = MARKER_BASEPATH + "Marker_ValidTarget";
        private const string MARKER_SEES_ENTITY_ON_PATH = MARKER_BASEPATH + "Marker_Sees";
        private const string MARKER_HEARS_ENTITY_ON_PATH = MARKER_BASEPATH + "Marker_Hears";
        private const string MARKER_ISDEAD = MARKER_BASEPATH + "Marker_Dead";
        private const string MARKER_OVERWATCH = MARKER_BASEPATH + "Marker_Overwatch";
        /// <summary>
        /// Awareness state ids for which the suspicion icon is hidden; they are compared with the
        /// view model's AwarenessStateId.
        /// </summary>
        private const int AWARENESS_STATE_ALARMED = 1441795;
        private const int AWARENESS_STATE_COMBAT = 1441800;

        private readonly BindingRepository mBindings = new BindingRepository();
        private readonly Color mColorNeutral;
        private readonly Color mColorAlarmed;
        private readonly Color mColorSuspicious;
        private readonly Color mColorUnaware;
        private readonly Color mColorMercTeam;
        private readonly Color mColorDead;
        private readonly LocalResourceLoader mLocalResourceLoader = new LocalResourceLoader();
        private readonly ICharacterViewModel mViewModel;
        private readonly ISelection mSelection;
        private readonly EntityMarkerPanelView mView;
        private readonly IUnityUIManager mUiManager;
        private HealthIconView mHealthIconView;
        private EntityMarkerPanelView.IconView mCurrentPlayerIconView;
        private EntityMarkerPanelView.IconView mPlayerStateIconView;
        private EntityMarkerPanelView.IconView mSuspicionIconView;
        private EntityMarkerPanelView.IconView mValidTargetMarker;
        private EntityMarkerPanelView.IconView mSeesEntityOnPathIcon;
        private EntityMarkerPanelView.IconView mHearsEntityOnPathIcon;
        private EntityMarkerPanelView.IconView mCharacterDeadIconView;
        private EntityMarkerPanelView.IconView mOverwatchMarker;
        private IPrivivioUILayer mLayer;
        private IVisualEntityRegistry mRegistry;
        /// <summary>
        /// Last active entity read from the selection; UpdateStealth and OnActiveEntityChanged
        /// refresh it before comparing it with this marker's entity.
        /// </summary>
        private readonly IObservableVariable<Entity> mCurrentActiveEntity = new ObservableVariable<Entity>();
        /// <summary>
        /// Health point clones currently in the grid, kept so that UpdateHealth can destroy them
        /// before it draws the new count.
        /// </summary>
        private readonly List<HealthIconView.HealthPointView> mHealthPointViews = new List<HealthIconView.HealthPointView>();

        /// <summary>
        /// The view and its anchor must exist before Setup runs, because Setup clones the view's
        /// template icon and binds values into the view.
        /// </summary>
        public EntityMarkerController(GameObject instance, Camera camera, Transform anchor, ICharacterViewModel viewModel, ISelection selection, IUnityUIManager uiManager, IUpdateDispatcher updateDispatcher, IVisualEntityRegistry registry)
        {
            mViewModel = viewModel;
            mSelection = selection;
            mUiManager = uiManager;
            mRegistry = registry;
            mView = new EntityMarkerPanelView(instance);
            mView.Anchor.TargetCamera = camera;
            mView.Anchor.Target = anchor;

            mColorNeutral = ColorManager.Get(ColorManager.Scheme.MarkerNeutral);
            mColorAlarmed = ColorManager.Get(ColorManager.Scheme.MarkerAlarmed);
            mColorSuspicious = ColorManager.Get(ColorManager.Scheme.MarkerSuspicious);
            mColorUnaware = ColorManager.Get(ColorManager.Scheme.MarkerUnaware);
            mColorMercTeam = ColorManager.Get(ColorManager.Scheme.MarkerMercs);
            mColorDead = ColorManager.Get(ColorManager.Scheme.MarkerDead);

            Setup();
        }

        public void Dispose()
        {
            // Removes the handler added in Setup, so selection changes stop reaching a disposed
            // marker.
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            mBindings.Dispose();

            // DisposeMarker tolerates null, which covers the suspicion icon that is never created
            // for the local player's characters.
            DisposeMarker(mPlayerStateIconView);
            mPlayerStateIconView = null;
            DisposeMarker(mSuspicionIconView);
            mSuspicionIconView = null;
            DisposeMarker(mValidTargetMarker);
            mValidTargetMarker = null;
            DisposeMarker(mSeesEntityOnPathIcon);
            mSeesEntityOnPathIcon = null;
            DisposeMarker(mHearsEntityOnPathIcon);
            mHearsEntityOnPathIcon = null;
            DisposeMarker(mCharacterDeadIconView);
            mCharacterDeadIconView = null;
            DisposeMarker(mOverwatchMarker);
            mOverwatchMarker = null;
        }

        private void DisposeMarker(EntityMarkerPanelView.IconView markerView)
        {
            // Comparing a Unity object with null is also true once it has been destroyed, so
            // markers that are already destroyed are skipped.
            if (markerView != null && markerView.gameObject != null)
            {
                UnityEngine.Object.Destroy(markerView.gameObject);
            }
        }

        private void Setup()
        {
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;

            // The UI layer is looked up once here; only the markers of non-player characters are
            // moved to its back below.
            mLayer = mUiManager.GetLayerOfObject(mView.gameObject);

            mBindings.Bind(mViewModel.IsCharacterVisible, mView.gameObject.SetActive);

            mBindings.MultiValue(mViewModel.CurrentCth, mSelection.SkillMode, UpdateCth);

            // The overwatch icon must exist before its binding is added, because ShowOverwatchIcon
            // uses it.
            mOverwatchMarker = CreateIconView("Overwatch", MARKER_OVERWATCH);
            mBindings.Bind(mViewModel.IsInOverwatch, ShowOverwatchIcon);

            if (!mViewModel.IsControlledByMyPlayer.Value)
            {
                // Markers of characters outside local control go to the back of the layer, leaving
                // the local player's markers in front of them.
                mLayer.MoveToBack(mView.gameObject);
                // Created without a sprite; UpdateSuspicion picks the sprite from the suspicion
                // level.
                mSuspicionIconView = CreateIconView("Suspicious", null);
                // The binding takes three values at most: both bindings redraw from all five current values.
                Action updateSuspicion = () => UpdateSuspicion(mViewModel.CurrentSuspicion.Value, mViewModel.MaximumSuspicion.Value, mViewModel.IsControlledByMyPlayer.Value, mViewModel.AwarenessStateId.Value, mViewModel.IsDeadOrUnconsciousOrShock.Value);
                mBindings.MultiValue(mViewModel.CurrentSuspicion, mViewModel.MaximumSuspicion, mViewModel.IsControlledByMyPlayer, (s, m, c) => updateSuspicion());
                mBindings.MultiValue(mViewModel.AwarenessStateId, mViewModel.IsDeadOrUnconsciousOrShock, (a, d) => updateSuspicion());
            }

            // Created hidden; the IsTargetable binding decides whether it shows.
            mHealthIconView = CreateHealthIconView("HealthIcon");
            mBindings.MultiValue(mViewModel.CurrentHealth, mViewModel.CharacterMaxHealth, UpdateHealth);
            mBindings.Bind(mViewModel.IsTargetable, ShowHealth);
            mBindings.Bind(mViewModel.IsInStealthMode, UpdateStealth);

            mBindings.Initialize();

            // The template icon is hidden last. All icons were already cloned from it, and each
            // clone sets its own active state.
            mView.Icon.gameObject.SetActive(false);
        }

        private void UpdateStealth(bool isStealth)
        {
            mCurrentActiveEntity.Value = mSelection.ActiveEntity.Entity;

            // The vignette changes only when the local player controls the active entity and that
            // entity is this marker's character, so stealth changes on other characters leave it
            // alone.
            if (mSelection.ActiveEntity.IsControlledByMyPlayer && mViewModel.VisualEntity.Entity == mCurrentActiveEntity.Value)
            {
                var vignetteEffect = Camera.main.GetComponent<IPostProcessingAccess>();

                // The color tween is turned off before the vignette is set; if the main camera has
                // no IPostProcessingAccess, both calls are skipped.
                vignetteEffect?.SetVignetteColorTween(false);
                vignetteEffect?.SetVignette(isStealth);
            }
        }

        private void ShowOverwatchIcon(bool visible)
        {
            // When no anchor was passed in, the child named by UIANCHOR_HEAD is looked up on the
            // character. If there is none, the target stays null and the search repeats on the
            // next call.
            if (mView.Anchor.Target == null)
            {
                var childs = mViewModel.VisualEntity.CharacterController.GameObject.GetComponentsInChildren<Transform>();

                var anchor = childs.FirstOrDefault(c => c.name == UIANCHOR_HEAD);
                mView.Anchor.Target = anchor;
            }
            mOverwatchMarker.gameObject.SetActive(visible);
        }

        private void ShowHealth(bool visible)
        {
            // Same lazy head anchor lookup as in ShowOverwatchIcon.
            if (mView.Anchor.Target == null)
            {
                var childs = mViewModel.VisualEntity.CharacterController.GameObject.GetComponentsInChildren<Transform>();

                var anchor = childs.FirstOrDefault(c => c.name == UIANCHOR_HEAD);
                mView.Anchor.Target = anchor;
            }

            mHealthIconView.gameObject.SetActive(visible);
        }

        private void UpdateCth(float chanceToHit, SkillMode skillMode)
        {
            // Chance to hit is shown only when it is above zero, and only for attacks without
            // target zones. The other listed skill modes always fall through and hide it.
            if (chanceToHit > 0.00001f)
            {
                if (skillMode == SkillMode.Attack || skillMode == SkillMode.SelectFriendly)
                {
                    if (skillMode == SkillMode.Attack && !mSelection.ActiveEntity.ActiveSkill.CurrentConfiguration.UseTargetZones)
                    {
                        mView.CTHDisplay.gameObject.SetActive(true);
                        // The ## format rounds to a whole percent: a chance of 0.756 becomes 75.6
                        // and shows as "76 %".
                        mView.CTHValue.Text = $"{chanceToHit * 100:##} %";
                        if (mSuspicionIconView != null)
                        {
                            // While the readout is visible, the suspicion and overwatch icons move
                            // up to y 45 so they clear it.
                            mSuspicionIconView.gameObject.transform.localPosition = new Vector3(0f, 45f, 0f);
                        }
                        if (mOverwatchMarker != null)
                        {
                            mOverwatchMarker.gameObject.transform.localPosition = new Vector3(0f, 45f, 0f);
                        }
                        return;
                    }
                }
            }
            // Any case that did not return hides and clears the readout, and puts the icons back
            // at y -10 for suspicion and y 0 for overwatch.
            mView.CTHDisplay.gameObject.SetActive(false);
            mView.CTHValue.Text = "";
            if (mSuspicionIconView != null)
            {
                mSuspicionIconView.gameObject.transform.localPosition = new Vector3(0f, -10f, 0f);
            }
            if (mOverwatchMarker != null)
            {
                mOverwatchMarker.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }

        /// <summary>
        /// Redraws the health grid from scratch on every change. The previous point clones are
        /// destroyed, then one clone of the template point is made per current health point; zero
        /// or negative health leaves the grid empty.
        /// </summary>
        private void UpdateHealth(int currentHealth, int absoluteMaxHealth)
        {
            foreach (var healthPointView in mHealthPointViews)
            {
                UnityEngine.Object.Destroy(healthPointView.gameObject);
            }

            mHealthPointViews.Clear();

            // update constrain count (grid size)
            mHealthIconView.HealthGrid.constraintCount = absoluteMaxHealth >= 10 ? 10 : absoluteMaxHealth;

            for (var i = 0; i < currentHealth; i++)
            {
                var healthPoint = new HealthIconView.HealthPointView(mHealthIconView.HealthPoint.CloneAndActivate());
                mHealthPointViews.Add(healthPoint);
            }

            // Forcing the rebuild lays out the new points in the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(mHealthIconView.HealthGrid.GetComponent<RectTransform>());
        }

        private HealthIconView CreateHealthIconView(string name, bool isActive = false)
        {
            var healthIconView = new HealthIconView();
            healthIconView.gameObject.name = name;
            healthIconView.gameObject.SetActive(isActive);
            // Parented next to the template icon without keeping its world position, so it takes
            // on the panel's local layout.
            healthIconView.gameObject.transform.SetParent(mView.Icon.gameObject.transform.parent, false);
            return healthIconView;
        }


        private EntityMarkerPanelView.IconView CreateIconView(string name, string sprite = null, bool isActive = false)
        {
            // The icon is cloned from the panel's template; when no sprite is given, the clone
            // keeps the template's image.
            var view = new EntityMarkerPanelView.IconView(mView.Icon.Clone());
            view.gameObject.name = name;
            if (string.IsNullOrEmpty(sprite) == false)
            {
                view.Image.sprite = mLocalResourceLoader.LoadResource<Sprite>(sprite);
            }
            view.gameObject.SetActive(isActive);

            return view;
        }

        private void UpdateSuspicion(int currentSuspicion, int maxSuspicion, bool isControlledByMyCharacter, int awarenessState, bool isDeadOrUnconsciousOrShock)
        {
            // Shown only for a character outside local control that is in neither of the two
            // excluded awareness states and is not dead, unconscious or in shock. Both the maximum
            // and the current suspicion must also be nonzero.
            var isActive =
                isControlledByMyCharacter == false &&
                awarenessState != AWARENESS_STATE_ALARMED &&
                awarenessState != AWARENESS_STATE_COMBAT &&
                isDeadOrUnconsciousOrShock == false &&
                maxSuspicion != 0 &&
                currentSuspicion != 0;

            mSuspicionIconView.gameObject.SetActive(isActive);

            if (isActive)
            {
                // Levels 1 and 2 pick their own sprites; any other level keeps the sprite the icon
                // already has.
                switch (currentSuspicion)
                {
                    case 1:
                        mSuspicionIconView.Image.sprite = mLocalResourceLoader.LoadResource<Sprite>(MARKER_SUSPICIONLEVEL1);
                        break;
                    case 2:
                        mSuspicionIconView.Image.sprite = mLocalResourceLoader.LoadResource<Sprite>(MARKER_SUSPICIONLEVEL2);
                        break;
                }
            }
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            mCurrentActiveEntity.Value = mSelection.ActiveEntity.Entity;

            // Reacts only when the local player selects this marker's character.
            if (mSelection.ActiveEntity.IsControlledByMyPlayer && mViewModel.VisualEntity.Entity == mCurrentActiveEntity.Value)
            {
                // The selection bark plays only for a character that can still act: not dead,
                // despawned, unconscious, in shock, blissed or fallen, and with standard actions
                // left. A visualization manager of another type skips the bark.
                if (!mCurrentActiveEntity.Value.IsAgentDeadOrDespawnedOrUnconsciousOrInShock() && !mCurrentActiveEntity.Value.IsAgentBlissed() && mCurrentActiveEntity.Value.HasRemainingStandardActions() && !mCurrentActiveEntity.Value.IsAgentFallen())
                {
                    (mSelection.VisualizationManager as VisualizationManager)
                        ?.Bark(mCurrentActiveEntity.Value, "[level]/MercGenerics/Selection/SelectedByPlayer");
                }
                // Refreshes the vignette from this character's current stealth state when it is
                // selected.
                UpdateStealth(mViewModel.IsInStealthMode.Value);
            }
        }
    }
}
