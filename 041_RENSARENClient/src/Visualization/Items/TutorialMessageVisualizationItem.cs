/*
 * Shows a tutorial panel, loaded from a resource identifier, on the UI overlay layer and holds the
 * visualization queue until the player dismisses it. If a loading screen or the cinematic scope is
 * active, the item instead queues a fresh copy of itself plus a wait for all players, then ends.
 * Opening pushes a tutorial input map, binds the cancel action and its glyph, and tracks
 * controller changes to switch between an on-screen button and a glyph prompt. OnContinue tears
 * all of this down and invokes the finish callback.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using PixelCrushers.DialogueSystem;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Visualization;
using RENSAREN.UnityCommons.Visualization.Utilities;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;


namespace RENSAREN.Client.Visualization.Items
{
    public class TutorialMessageVisualizationItem : AVisualizationItem
    {
        private readonly IInventoryUiManager mInventoryUIManager;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IGenericLoadingScreenViewModel mGenericLoadingScreenViewModel;
        private readonly IMissionViewModel mMissionViewModel;
        private readonly string mTutorialIdentifier;
        private readonly LocalResourceLoader mLocalResourceLoader;
        private readonly IInputManager mInputManager;
        /// <summary>
        /// Handle returned by PushMap, kept so this exact map can be popped on continue.
        /// </summary>
        private InputMapObject mInputMapObject;

        private TutorialPanel_01View mTutorialMessageContainerView;
        private Action mFinishCallback;
        IDisposable mInputDelegates;
        IDisposable mGlyphBinding;
        /// <summary>
        /// Whether the input map stack was locked before opening, used to relock it to the battle
        /// cinema scope map afterwards.
        /// </summary>
        bool mPreviousLockState;

        public TutorialMessageVisualizationItem(IInventoryUiManager inventoryUIManager, IInputManager inputManager, IGameworldInstance gameworldInstance, IGenericLoadingScreenViewModel genericLoadingScreenViewModel, IMissionViewModel missionViewModel, string tutorialIdentifier)
        {
            mInventoryUIManager = inventoryUIManager;
            mGameworldInstance = gameworldInstance;
            mGenericLoadingScreenViewModel = genericLoadingScreenViewModel;
            mMissionViewModel = missionViewModel;
            mTutorialIdentifier = tutorialIdentifier;
            mInputManager = inputManager;
            mLocalResourceLoader = new LocalResourceLoader();
        }

        public override bool IsAllowedToTimeout()
        {
            return true;
        }

        public override void Execute()
        {
            // Re-publishing inside one VisualizationUnitPublisher scope pairs the retried tutorial
            // with a wait-for-all-players step; this branch does not fetch the finish callback.
            if (mGenericLoadingScreenViewModel.Visibility.Value || mMissionViewModel.CinematicScopeEnabled.Value)
            {
                using (new VisualizationUnitPublisher(mGameworldInstance))
                {
                    mGameworldInstance.VisualizationPublisher.Publish(mGameworldInstance.VisualizationItemFactory.CreateTutorialMessageVisualizationItem(mTutorialIdentifier));
                    mGameworldInstance.VisualizationPublisher.Publish(mGameworldInstance.VisualizationItemFactory.CreateWaitForAllPlayer());
                }
                return;
            }

            mFinishCallback = GetFinishCallback();
            OpenTutorialMessage();
        }

        void OpenTutorialMessage()
        {
            // The simulated cursor stays hidden while the panel is open and is shown again in
            // OnContinue.
            mInputManager.SetSimulatedCursorVisible(false);

            var overlayLayer = mInventoryUIManager.UiManager.GetLayer(PrivivioUILayerId.Overlay);
            var tutorialPrefab = mLocalResourceLoader.LoadResource<GameObject>(mTutorialIdentifier);
            // A missing prefab logs an error and ends the item at once, before any input map is
            // pushed.
            if (tutorialPrefab == null)
            {
                Logger.Default.Error($"TutorialPrefab {mTutorialIdentifier} doesn't exist at given location.");
                mFinishCallback?.Invoke();
                return;
            }

            GameObject tutorialMessageGameObject = GameObject.Instantiate(tutorialPrefab);

            //load the right texture
            var platformSpecificIdentifier = Application.platform == RuntimePlatform.PS4 ? "_PS4" :
                                             Application.platform == RuntimePlatform.XboxOne ? "_XBO" :
                                             "_PC";
            // The suffix picks a per-platform image: for identifier "Tut_A" on PS4 the sprite path
            // is "Tut_A_PS4", and any platform other than PS4 or Xbox One uses "_PC".
            var resourceWithPlatformIdentifier = $"{mTutorialIdentifier}{platformSpecificIdentifier}";
            mTutorialMessageContainerView = new TutorialPanel_01View(tutorialMessageGameObject);

            var tutorialPanelSprite = mLocalResourceLoader.LoadResource<Sprite>(resourceWithPlatformIdentifier);
            // A missing platform sprite leaves the prefab's own image in place.
            if (tutorialPanelSprite != null)
            {
                mTutorialMessageContainerView.Image.sprite = tutorialPanelSprite;
            }

            var continueButtonView = mTutorialMessageContainerView.ContinueButton;
            // Joystick users see the glyph prompt, while any other controller gets the clickable
            // continue button; OnControllerChanged keeps this in sync afterwards.
            if (mInputManager.LastControllerWasJoystick())
            {
                mTutorialMessageContainerView.GlyphText.gameObject.SetActive(true);
                continueButtonView.gameObject.SetActive(false);
            }
            else
            {
                mTutorialMessageContainerView.GlyphText.gameObject.SetActive(false);
                continueButtonView.gameObject.SetActive(true);
            }
            continueButtonView.ContinueButton.onClick.AddListener(OnContinue);

            // The panel is moved under the overlay layer, then sent to the back of that layer.
            overlayLayer.TransferObject(tutorialMessageGameObject);
            overlayLayer.MoveToBack(tutorialMessageGameObject);

            continueButtonView.Text.Text = LocalizationManager.Instance.TranslateText("Misc.Continue");

            // The lock state is saved before the tutorial map is pushed and the stack unlocked, so
            // OnContinue can tell whether to relock.
            mPreviousLockState = mInputManager.IsLocked;
            mInputMapObject = mInputManager.PushMap(InputMaps.TutorialMessageDialog);
            mInputManager.ReactivateInputMaps();
            mInputManager.UnlockMapStack();


            // UI cancel closes the panel the same way the continue button does.
            mInputDelegates = mInputManager.Register(new InputActionDelegate(RewiredConsts.Action.Default_UICancel, data =>
            {
                OnContinue();
            }));

            // The glyph binding reports the sprite for the cancel action on the current controller
            // through UpdateGlyph.
            mGlyphBinding = mInputManager.Glyphs.Bind(new GlyphBindingDelegate(RewiredConsts.Action.Default_UICancel, UpdateGlyph));
            mInputManager.ActiveControllerChanged += OnControllerChanged;

            UnityEventSystem.Instance.SetSelectedUIElement(continueButtonView.gameObject);
            mMissionViewModel?.SetTutorialWindowOpen(true);
            // Forces the layout to rebuild immediately, so the panel has its final size on the
            // frame it opens.
            LayoutRebuilder.ForceRebuildLayoutImmediate(mTutorialMessageContainerView.gameObject.GetComponent<RectTransform>());
        }

        void OnControllerChanged(InputType controllerType)
        {
            // Switching to anything other than a joystick also reselects the continue button, so
            // focus lands on it.
            if (controllerType == InputType.Joystick)
            {
                mTutorialMessageContainerView.GlyphText.gameObject.SetActive(true);
                mTutorialMessageContainerView.ContinueButton.gameObject.SetActive(false);
            }
            else
            {
                mTutorialMessageContainerView.GlyphText.gameObject.SetActive(false);
                mTutorialMessageContainerView.ContinueButton.gameObject.SetActive(true);

                UnityEventSystem.Instance.SetSelectedUIElement(mTutorialMessageContainerView.ContinueButton.gameObject);
            }
        }
        void UpdateGlyph(GlyphInfo info)
        {
            // No glyph info, or info without a sprite, hides the glyph image panel.
            if (info == null)
            {
                mTutorialMessageContainerView.GlyphText.GlyphImagePanel.gameObject.SetActive(false);
                return;
            }

            if (info.Sprite == null)
            {
                mTutorialMessageContainerView.GlyphText.GlyphImagePanel.gameObject.SetActive(false);
                return;
            }
            mTutorialMessageContainerView.GlyphText.GlyphImagePanel.gameObject.SetActive(true);
            // The sprite is set on both the button's image and the glyph text's image, so either
            // prompt is ready when the controller type changes.
            mTutorialMessageContainerView.ContinueButton.GlyphImagePanel.Image.sprite = info.Sprite;
            mTutorialMessageContainerView.GlyphText.GlyphImagePanel.Image.sprite = info.Sprite;
            mTutorialMessageContainerView.GlyphText.TextMeshProUGUIAccess.Text = LocalizationManager.Translate("Misc.Continue");
        }
        /// <summary>
        /// Reverses OpenTutorialMessage. The bindings and controller subscription are released
        /// before the panel is destroyed and the view reference cleared. Then the map is popped and
        /// the lock restored, and the finish callback runs last.
        /// </summary>
        void OnContinue()
        {
            mMissionViewModel?.SetTutorialWindowOpen(false);
            mGlyphBinding?.Dispose();
            mInputDelegates?.Dispose();
            mInputManager.ActiveControllerChanged -= OnControllerChanged;
            GameObject.Destroy(mTutorialMessageContainerView.gameObject);
            mTutorialMessageContainerView = null;
            mInputManager.PopMap(mInputMapObject);
            mInputMapObject = null;
            if (mPreviousLockState)
            {
                mInputManager.LockMapStack(new[] { BattleInputMaps.BattleCinemaScope });
            }
            mInputManager.SetSimulatedCursorVisible(true);
            mFinishCallback?.Invoke();
        }
    }

}
