/*
 * Builds a demo main menu from configuration. The constructor creates the view, shows the build
 * version and hides a template button. It then clones that template once for each configured demo
 * button. A level button starts a new campaign with the parsed mercenaries and difficulty, then
 * loads a level; a savegame button loads a campaign from a path. Unsupported entries are logged
 * and skipped. The first clone is remembered so it gets UI focus after construction and again when
 * gamepad control is set up; gamepad setup also swaps in a screen-space gamepad cursor centred on
 * the screen.
 */
using System;
using RENSAREN.Client.Configuration;
using System.Collections.Generic;
using RENSAREN.Client.UserInterface;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using RENSAREN.UnityCommons.Visualization.Utilities;
using RENSAREN.Client.UserInterface.PrivivioUI;
using UnityEngine;
using UnityEngine.UI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.UIController.DemoUI
{
    /// <summary>
    /// Menu scene whose buttons all come from baseConfiguration.DemoMode.Buttons, in configuration
    /// order.
    /// </summary>
    public class DemoMenuUIScene : AnControllerListenerUiScene
    {
        private readonly DemoMenuUIView mView;

        private readonly IMainMenuManager mMainMenuManager;
        private readonly ICampaignLayer mCampaignLayer;
        /// <summary>
        /// First button created by SetupButtonInstance. It stays null when no supported button was
        /// configured, and SelectFirstElement then does nothing.
        /// </summary>
        private Button mFirstButton;

        public DemoMenuUIScene(UnityEngine.SceneManagement.Scene scene, IMainMenuManager mainMenuManager, 
            IInputManager inputManager, IInputController inputController, 
            BaseConfiguration baseConfiguration, ICampaignLayer campaignLayer)
            : base(mainMenuManager.UIManager, inputManager, inputController, null)
        {
            mMainMenuManager = mainMenuManager;
            mCampaignLayer = campaignLayer;

            mView = new DemoMenuUIView(scene);
            mView.BuildRevision.Text.Text = baseConfiguration.Version;
            // The template itself stays hidden; only its clones from SetupButtonInstance are
            // visible.
            mView.DemoButton.gameObject.SetActive(false);

            foreach (DemoModeConfiguration.Button button in baseConfiguration.DemoMode.Buttons)
            {
                if (button is DemoModeConfiguration.StartLevelButton)
                {
                    // The cast value is kept in a typed local so the click lambda captures this
                    // entry's level configuration.
                    var startLevelConfig = (DemoModeConfiguration.StartLevelButton) button;
                    SetupButtonInstance(button).Button.onClick.AddListener(() => OnLevelStartButtonClicked(startLevelConfig));
                }
                else if (button is DemoModeConfiguration.LoadSavegameButton)
                {
                    var loadSavegameConfig = (DemoModeConfiguration.LoadSavegameButton) button;
                    // Clicking loads the campaign saved at the configured path through the main
                    // menu manager, with none of the id parsing that level buttons do.
                    SetupButtonInstance(button).Button
                                               .onClick.AddListener(() => mainMenuManager.LoadCampaign(loadSavegameConfig.Path));
                }
                else
                {
                    // Null entries also end up here; the null-conditional keeps the log call from
                    // throwing and logs an empty type name.
                    Logger.Default.Error($"{nameof(DemoMenuUIScene)}.{nameof(DemoMenuUIScene)}(): Unsupported button type {button?.GetType().Name} ");
                }
            }

            // Focus goes to the first created button, if there is one.
            SelectFirstElement();
        }

        /// <summary>
        /// Clones the hidden template with CloneAndActivate, sets the clone's label to the
        /// translated header and records the first clone for focus selection. Called once per
        /// supported configuration entry.
        /// </summary>
        private DemoMenuUIView.DemoButtonView SetupButtonInstance(DemoModeConfiguration.Button buttonConfig)
        {
            DemoMenuUIView.DemoButtonView newInstance = new DemoMenuUIView.DemoButtonView(mView.DemoButton.CloneAndActivate());
            newInstance.Text.Text = LocalizationManager.Translate(buttonConfig.Header);
            if (mFirstButton == null)
            {
                mFirstButton = newInstance.Button;
            }
            return newInstance;
        }

        private void OnLevelStartButtonClicked(DemoModeConfiguration.StartLevelButton startLevelConfig)
        {
            // Mercenary names are resolved to template ids through the lookup built from
            // GameLogicIDs.TemplateIdentifiers. For example, three names with one unknown give a
            // two-element list, one error log and successfullyParsed = false.
            IDictionary<string, int> templateLookup =
                GameLogicIDs.GetLookup(typeof(GameLogicIDs.TemplateIdentifiers));
            List<int> mercList = new List<int>(startLevelConfig.Mercenaries.Length);
            bool successfullyParsed = true;
            int difficultyId;
            foreach (var element in startLevelConfig.Mercenaries)
            {
                if (templateLookup.TryGetValue(element, out int id))
                {
                    mercList.Add(id);
                }
                else
                {
                    Logger.Default.Error($"{nameof(DemoMenuUIScene)}.{nameof(OnLevelStartButtonClicked)}(): Couldn't parse {element}");
                    successfullyParsed = false;
                }
            }

            IDictionary<string, int> difficultyLookup =
                GameLogicIDs.GetLookup(typeof(GameLogicIDs.DifficultySettingsKeys));
            // An unknown difficulty does not block the start: it falls back to Normal with a
            // warning. An unknown mercenary, by contrast, does block it.
            if (!difficultyLookup.TryGetValue(startLevelConfig.Difficulty, out difficultyId))
            {
                Logger.Default.Warning($"{nameof(DemoMenuUIScene)}.{nameof(OnLevelStartButtonClicked)}(): Couldn't parse {startLevelConfig.Difficulty} -> set to Normal");
                difficultyId = GameLogicIDs.DifficultySettingsKeys.Normal;
            }

            // A single unresolved mercenary name means nothing is started, and the click only
            // produces the logged errors.
            if (successfullyParsed)
            {
                // LoadBattle is not called directly here; it goes into the callback handed to
                // StartNewCampaign, with the configured level captured.
                mMainMenuManager.StartNewCampaign(difficultyId, mercList.ToArray(), false, () =>
                {
                    mCampaignLayer.LoadBattle(startLevelConfig.Level);
                });
            }
        }

        /// <summary>
        /// Makes the remembered first button the EventSystem's selected object; does nothing when
        /// no button was created.
        /// </summary>
        protected void SelectFirstElement()
        {
            if (mFirstButton != null)
            {
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(mFirstButton.gameObject);
            }
        }

        /// <summary>
        /// Replaces the mouse controller with a GamepadScreenMouseInputController. The new
        /// controller reuses the previous controller's function wrapper and mouse behaviour, and
        /// takes its camera from mCameraController when that implements IGameCamera; otherwise the
        /// camera is null.
        /// </summary>
        protected override sealed void SetupGamepadController()
        {
            mInputController.Mouse.Dispose();
            mInputController.Mouse = new GamepadScreenMouseInputController(mInputController.InputUnityFunctionWrapper, mInputController.Mouse.MouseInputBehavior, mInputManager)
            {
                Camera = (mCameraController as IGameCamera)?.Camera
            };
            EmulatedScreenMouseCursor mouseCursor = mInputController.InputUnityFunctionWrapper.MouseCursor as EmulatedScreenMouseCursor;
            // Only an emulated cursor is configured. Its bounds become the full screen in pixels,
            // with the vertical range kept in ExtendZ, and it is placed at the centre, e.g. (960,
            // 540, 0) on a 1920x1080 screen.
            if (mouseCursor != null)
            {
                mouseCursor.ExtendX = new Vector2(0, Screen.width);
                mouseCursor.ExtendZ = new Vector2(0, Screen.height);
                mouseCursor.SetPosition(new Vector3((mouseCursor.ExtendX.x + mouseCursor.ExtendX.y) / 2, (mouseCursor.ExtendZ.x + mouseCursor.ExtendZ.y) / 2, 0));
            }
            if (mCameraController != null)
            {
                // The camera stops following the cursor while the menu is driven by gamepad.
                mCameraController.IsFollowingCursor = false;
            }
            // The simulated cursor is hidden and focus goes back to the first button, so menu
            // navigation runs through UI selection.
            mInputManager.SetSimulatedCursorVisible(false);
            SelectFirstElement();
        }
    }
}
