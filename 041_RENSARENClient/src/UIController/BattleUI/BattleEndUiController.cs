/*
 * Drives the overlay shown when a battle ends, switching between the mission-end overlay and a
 * load-game panel through a two-state UI state machine. The overlay controller gets callbacks to
 * open the load menu or restart the level. The load panel gets callbacks to load a chosen savegame
 * or return to the end screen. Show(true) resets to the end-overlay state and pushes the
 * options-menu input map; Show(false) pops that map and clears the selected UI element.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.Unity.NGUI;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.UIController.MenuUI;
using RENSAREN.Client.UIController.OptionsUI;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using static RENSAREN.Client.UserInterface.CombatUIView;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.ViewModels;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleEndUiController : AnUIController
    {
        private readonly BattleEndOverlayPanelView mView;
        private readonly IInputManager mInputManager;
        private readonly ICampaignViewModel mCampaignViewModel;
        private readonly BattleMissionEndOverlayUiController mMissionEndOverlayUIController;
        private readonly SavegamePanelController mLoadGameController;
        private readonly UIStateMachine mStateMachine;
        private readonly OptionsUIState mStateDefault;
        private readonly OptionsUIState mStateLoadGame;

        private InputMapObject mInputMapObject;

        public BattleEndUiController(
            GameObject gameObject,
            BattleEndOverlayPanelView view,
            IUnityUIManager uiManager,
            IInputManager inputManager,
            ICampaignViewModel campaignViewModel,
            IBattleAudioManager audioManager,
            IGameworldInstance gameworldInstance) : base(gameObject)
        {
            mView = view;
            mInputManager = inputManager;
            mCampaignViewModel = campaignViewModel;

            mMissionEndOverlayUIController = new BattleMissionEndOverlayUiController(mView, campaignViewModel, inputManager, audioManager, GoToLoadGameMenu, RestartLevel, gameworldInstance);
            var loadGameView = new SavegamePanelView();
            // The load-game view is parented under this overlay's view and keeps its local
            // transform values, since worldPositionStays is false.
            loadGameView.gameObject.transform.SetParent(mView.gameObject.transform, false);
            mLoadGameController = new SavegamePanelController(uiManager, inputManager, loadGameView, campaignViewModel.OptionsMenu.LoadGameViewModel, "MainMenu.SelectSaveGame", OnLoadGameClicked, GoToEndScreen);

            mStateMachine = new UIStateMachine("BattleEnd");

            mStateDefault = new OptionsUIState("EndOverlay")
            {
                mMissionEndOverlayUIController
            };

            mStateLoadGame = new OptionsUIState("LoadGame")
            {
                mLoadGameController
            };


            mStateMachine.Register(mStateDefault);
            mStateMachine.Register(mStateLoadGame);

            mStateMachine.Init();

            // The axis ids are set before Initialize hands the input manager to the navigation
            // component.
            mView.DefaultUiNavigationComponent.HorizontalInputAxisId = 201;
            mView.DefaultUiNavigationComponent.VerticalInputAxisId = 200;
            mView.DefaultUiNavigationComponent.Initialize(mInputManager);
        }

        public override void Show(bool active)
        {
            base.Show(active);

            if (active)
            {
                // Going through GoToEndScreen means each opening starts on the end overlay, even
                // if the load menu was shown last.
                GoToEndScreen();
                mStateMachine.CurrentState.Value.Show(true);
                mInputMapObject = mInputManager.PushMap(RENSAREN.UnityCommons.Input.InputMaps.InputMaps.OptionsMenu);
            }
            else
            {
                // Pops the map pushed by the matching Show(true), then clears the stored handle.
                mInputManager.PopMap(mInputMapObject);
                mInputMapObject = null;

                UnityEventSystem.Instance.SetSelectedUIElement(null);
            }
        }

        private void GoToEndScreen()
        {
            mStateMachine.ChangeState(mStateDefault);
        }

        private void OnLoadGameClicked(SavegameBrief brief)
        {
            // Loading runs as the callback of QuitCampaign, so the current campaign is quit before
            // the chosen savegame path is loaded.
            mCampaignViewModel.OptionsMenu.QuitCampaign(delegate { mCampaignViewModel.OptionsMenu.LoadCampaign(brief.SavegamePath); });
        }

        private void GoToLoadGameMenu()
        {
            mStateMachine.ChangeState(mStateLoadGame);
        }

        private void RestartLevel()
        {
            // Restarting uses the same quit-then-load order and passes "LevelStart" to
            // LoadCampaign.
            mCampaignViewModel.OptionsMenu.QuitCampaign(delegate { mCampaignViewModel.OptionsMenu.LoadCampaign("LevelStart"); });
        }

        /// <summary>
        /// Passes the outcome straight to the mission-end overlay controller.
        /// </summary>
        public void Show(BattleOutcome outcome)
        {
            mMissionEndOverlayUIController.Show(outcome);
        }

        public override void Dispose()
        {
            // The game objects of the two child controllers are destroyed after the state machine
            // is disposed.
            base.Dispose();
            mStateMachine.Dispose();
            UnityEngine.Object.Destroy(mMissionEndOverlayUIController.GameObject);
            UnityEngine.Object.Destroy(mLoadGameController.GameObject);
        }
    }
}
