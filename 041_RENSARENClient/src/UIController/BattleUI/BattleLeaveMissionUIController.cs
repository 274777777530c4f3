/*
 * Adds a leave-map button to the options overlay and turns a click into a skill activation through
 * the mission commands. The constructor wraps the options controller's object in an
 * OptionsOverlayPanelView, adopts the leave-map button as this controller's game object, sets its
 * translated label and binds the click. It then hides the button and the panel separator. Show
 * works only for a client with authority, and showing also raises a translated alert unless the
 * level disallows autosave.
 */
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleLeaveMissionUIController : AnUIController
    {
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly ISelection mSelection;
        private readonly OptionsOverlayPanelView mOptionsOverlayPanelView;

        /// <summary>
        /// This repository holds only the leave-button click binding set up in the constructor.
        /// </summary>
        private readonly BindingRepository mBindingRepository = new BindingRepository();

        public BattleLeaveMissionUIController(OptionsUiController optionsUiController, IGameworldInstance gameworldInstance, IMultiplayerManager multiplayerManager, ISelection selection)
            : base(null)
        {
            mGameworldInstance = gameworldInstance;
            mMultiplayerManager = multiplayerManager;
            mSelection = selection;
            mOptionsOverlayPanelView = new OptionsOverlayPanelView(optionsUiController.GameObject);

            var leaveMapView = mOptionsOverlayPanelView.OptionsPanel.LeaveMapButton;
            mGameObject = leaveMapView.gameObject;
            leaveMapView.Text.Text = LocalizationManager.Translate("Misc.LeaveMap.Button");

            mBindingRepository.Click(leaveMapView.JANButton, LeaveMap);
            mBindingRepository.Initialize();

            leaveMapView.gameObject.SetActive(false);

            mOptionsOverlayPanelView.OptionsPanel.Separator.gameObject.SetActive(false);
        }

        public override void Show(bool active)
        {
            // Without authority the call returns before the base Show, so neither the button nor
            // the separator changes.
            if (!mMultiplayerManager.HasAuthority)
            {
                return;
            }

            base.Show(active);

            // The separator follows the button's visibility in both directions.
            mOptionsOverlayPanelView.OptionsPanel.Separator.gameObject.SetActive(active);

            if (active)
            {
                if (!mGameworldInstance.LevelInformations.DisallowAutosave)
                {
                    mGameworldInstance.MetaSystemsContext.DialogueSystem.ShowAlert(mGameworldInstance, LocalizationManager.Translate("Misc.LeaveMap.Alert"));
                }
            }
        }

        private void LeaveMap()
        {
            // The activity is looked up by a fixed index in the global activities table.
            var activity = mGameworldInstance.StaticData.Globals.Activities[351];
            // The activity is issued with an invalid position and no target or executing entity, as
            // it acts on no cell or entity.
            mSelection.MissionCommands.ActivateSkill(activity, IntVector2D.InvalidVector, null, null);
        }
    }
}
