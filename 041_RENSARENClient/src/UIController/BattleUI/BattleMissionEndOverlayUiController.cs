/*
 * Builds and drives the end-of-battle overlay. The constructor localizes every label and decides
 * which defeat-panel buttons can be pressed. It wires the load and restart buttons to the actions
 * the caller passes in, and the main-menu button to BackToMainMenu. Show(BattleOutcome) is the
 * entry point: it switches between the victory message and the defeat panel, starts a voice-over
 * through the game world's dialogue system and triggers the matching music event. BackToMainMenu
 * stops both music events before quitting the campaign, so whichever track is playing ends.
 */
using static RENSAREN.Client.UserInterface.CombatUIView;
using RENSAREN.Client.ViewModels;
using RENSAREN.UnityCommons.Input;
using System;
using UnityEngine.UI;
using RENSAREN.Client.UIController.StateMachine;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Visualization.Utilities;
using RENSAREN.UnityCommons.Interfaces;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.UIController.BattleUI
{
    /// <summary>
    /// Shows an overlay when the battle has ended, displaying the end state of the battle with following option:
    /// -Continue to last savegame
    /// -Continue to main menu
    /// -Restart level (unless battle was started from a savegame!)
    /// </summary>
    public class BattleMissionEndOverlayUiController : AnUIController
    {
        /// <summary>
        /// Supplies the savegame and multiplayer flags read in the constructor, and QuitCampaign,
        /// which BackToMainMenu calls.
        /// </summary>
        private readonly ICampaignViewModel mCampaignViewModel;
        private readonly IInputManager mInputManager;
        /// <summary>
        /// Holds the value binding and the three click handlers, which only take effect after
        /// Initialize runs at the end of the constructor.
        /// </summary>
        private readonly BindingRepository mBindingRepository = new BindingRepository();
        private readonly BattleEndOverlayPanelView mView;
        private InputMapObject mInputMapObject;
        private readonly IBattleAudioManager mAudioManager;
        private IGameworldInstance mGameWorldInstance;


        /// <summary>
        /// The base controller is given the defeat panel's game object, so Show(bool) toggles that
        /// panel rather than the whole overlay view. goToLoadGameAction and restartLevel are run
        /// directly as button click handlers.
        /// </summary>
        public BattleMissionEndOverlayUiController(BattleEndOverlayPanelView view,ICampaignViewModel campaignViewModel, IInputManager inputManager, IBattleAudioManager audioManager,
            Action goToLoadGameAction, Action restartLevel, IGameworldInstance gameworldInstance)
            : base(view.BattleEndDefeatPanel.gameObject)
        {
            mView = view;
            mCampaignViewModel = campaignViewModel;
            mInputManager = inputManager;
            mAudioManager = audioManager;
            mGameWorldInstance = gameworldInstance;

            mView.VictoryMessage.Message.Text = LocalizationManager.Translate("BattleMissionEndMenu.Victory");
            mView.BattleEndDefeatPanel.DefeatText.Text.Text = LocalizationManager.Translate("BattleMissionEndMenu.Defeat");


            mView.BattleEndDefeatPanel.LoadButton.Text.Text = LocalizationManager.Translate("BattleMissionEndMenu.LoadGame");
            mView.BattleEndDefeatPanel.RestartLevelButton.Text.Text = LocalizationManager.Translate("Menu.RestartLevel");
            mView.BattleEndDefeatPanel.BackToMainMenuButton.Text.Text = LocalizationManager.Translate("BattleMissionEndMenu.BackToMainMenu");

            // Loading needs both conditions: savegames must be enabled and the game must not be
            // multiplayer. For example, a single-player game with savegames disabled leaves the
            // button not interactable.
            mView.BattleEndDefeatPanel.LoadButton.JANButton.interactable = campaignViewModel.OptionsMenu.IsSavegameEnabled
                                                                           && !campaignViewModel.OptionsMenu.IsMultiplayerGame;

            // This is only the starting value; the binding on the next line recomputes it from
            // CurrentLevelLoadedFromSavegame. A level loaded from a savegame therefore disables
            // restart even in single player.
            mView.BattleEndDefeatPanel.RestartLevelButton.JANButton.interactable = !campaignViewModel.OptionsMenu.IsMultiplayerGame;
            mBindingRepository.Bind(gameworldInstance.CurrentLevelLoadedFromSavegame, value => mView.BattleEndDefeatPanel.RestartLevelButton.JANButton.interactable = !value && !campaignViewModel.OptionsMenu.IsMultiplayerGame);
            mView.BattleEndDefeatPanel.BackToMainMenuButton.JANButton.interactable = true;

            // All handlers are registered before the single Initialize call below.
            mBindingRepository.Click(mView.BattleEndDefeatPanel.LoadButton.JANButton, goToLoadGameAction);
            mBindingRepository.Click(mView.BattleEndDefeatPanel.BackToMainMenuButton.JANButton, BackToMainMenu);
            mBindingRepository.Click(mView.BattleEndDefeatPanel.RestartLevelButton.JANButton, restartLevel);
            mBindingRepository.Initialize();
        }

        /// <summary>
        /// Showing also moves the event system's selection to the load button, so the panel opens
        /// with that button focused.
        /// </summary>
        public override void Show(bool active)
        {
            base.Show(active);
            if (active)
                UnityEventSystem.Instance.SetSelectedUIElement(mView.BattleEndDefeatPanel.LoadButton.JANButton.gameObject);
        }

        /// <summary>
        /// Undefined (still ongoing) hides the overlay. Defeat shows the defeat panel with its voice
        /// line and the lost-mission music. Victory shows only the victory message.
        /// </summary>
        public void Show(BattleOutcome outcome)
        {
            switch (outcome)
            {
                case BattleOutcome.Defeat:
                    mView.VictoryMessage.gameObject.SetActive(false);
                    mView.BattleEndDefeatPanel.gameObject.SetActive(true);
                    PlayVoiceOver("MercGenerics/Misc/LevelLost");
                    // Show(true) activates the base object, which is the defeat panel, and selects
                    // the load button. The next line sets the same selection again.
                    Show(true);
                    UnityEventSystem.Instance.SetSelectedUIElement(mView.BattleEndDefeatPanel.LoadButton.JANButton.gameObject);
                    mAudioManager.Trigger(AudioParameters.Music.play_music_missionlost);
                    break;
                case BattleOutcome.Victory:
                    // When the level disallows autosave, a victory changes nothing on this overlay.
                    if (!mGameWorldInstance.LevelInformations.DisallowAutosave)
                    {
                        // The victory branch only toggles the message and panel objects; it never
                        // calls Show(true).
                        mView.VictoryMessage.gameObject.SetActive(true);
                        mView.BattleEndDefeatPanel.gameObject.SetActive(false);
                        PlayVoiceOver("MercGenerics/Misc/LevelWon");
                        mAudioManager.Trigger(AudioParameters.Music.play_music_missionwon);
                    }
                    break;
                case BattleOutcome.Undefined:
                    Show(false);   // Hide overlay when battle is still ongoing.
                    break;
            }
        }

        private void BackToMainMenu()
        {
            // Both stop events are sent because either outcome's track may be the one playing.
            mAudioManager.Trigger(AudioParameters.Music.stop_music_missionlost);
            mAudioManager.Trigger(AudioParameters.Music.stop_music_missionwon);
            mCampaignViewModel.QuitCampaign();
        }

        /// <summary>
        /// Creates a conversation anchored to the environment entity at position zero, using the
        /// given path as its dialogue key, and starts it immediately.
        /// </summary>
        private void PlayVoiceOver(string voiceover)
        {
            IDialogueSystem dialogueSystem = mGameWorldInstance.MetaSystemsContext.DialogueSystem;
            IDialogue dialogue = dialogueSystem.CreateConversation(mGameWorldInstance, 
                                                                   mGameWorldInstance.EnvironmentEntity, 
                                                                   IntVector2D.Zero, null, 
                                                                   voiceover, 
                                                                   false, 
                                                                   null, 
                                                                   null);
            dialogueSystem.StartConversation(dialogue);
        }
    }
}
