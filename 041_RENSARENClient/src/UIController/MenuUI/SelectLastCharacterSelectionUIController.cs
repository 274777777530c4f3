/*
 * Drives a character-selection view reused to pick a single last agent. It translates the titles,
 * hides the back button and the template character panel, and makes the confirm button
 * interactable only while the view model reports CanConfirm. A hierarchical collection binding
 * clones the template panel for each available agent and creates a per-agent controller whose
 * selection calls SetSelectedAgent. When an agent is removed, its controller is disposed and its
 * object destroyed. A details panel placed under CharacterDetailsAnchor uses the same view model,
 * and confirming stops its voice-over, confirms in the view model and then runs the caller's
 * callback.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.Utilities;
using Dalvevio.Unity.NGUI.DataBinding;

#endregion

namespace RENSAREN.Client.UIController.MenuUI
{
    public class SelectLastCharacterSelectionUIController : AnUIController
    {
        #region member

        /// <summary>
        /// Pairs each agent view model with its controller; Show reads the first entry to place the
        /// initial focus.
        /// </summary>
        private readonly List<KeyValuePair<ICharacterSelectionAgentViewModel, CharacterSelectionAgentUIController>>
            mAvailableMercenaries;

        private readonly ISelectLastCharacterSelectionViewModel mSelectLastCharacterSelectionViewModel;
        private readonly CharacterSelectionView mView;
        private readonly CharacterInfoUIController mCharacterInfoUIController;

        #endregion

        #region method

        public SelectLastCharacterSelectionUIController(CharacterSelectionView view,
            ISelectLastCharacterSelectionViewModel selectLastCharacterSelectionViewModel, IInputManager inputManager,
            Action confirmLastMercSelection) : base(view.gameObject)
        {
            mView = view;
            mSelectLastCharacterSelectionViewModel = selectLastCharacterSelectionViewModel;
            view.Title.Text = LocalizationManager.Translate("LastMercScreen.SelectCharacters");
            view.StartCampaingText.Text = LocalizationManager.Translate("Misc.Confirm");
            // The panel is only a template: each agent gets an activated clone of it.
            view.CharacterPanel.gameObject.SetActive(false);
            // Toggle changes show the confirm button only while exactly one toggle is active.
            view.CharacterScreenPanel.OnToggleChanged += SelectedMercenariesChanged;
            view.StartCampaignButton.gameObject.SetActive(true);
            view.BackButton.gameObject.SetActive(false);
            BindingRepository.Bind(selectLastCharacterSelectionViewModel.CanConfirm,
                mView.StartCampaignButton.Interactable());
            // The button starts non-interactable until the CanConfirm binding sets its state.
            view.StartCampaignButton.interactable = false;
            BindingRepository.Click(view.StartCampaignButton, () =>
            {
                // The details controller is assigned later in this constructor, but this lambda
                // runs only on click, after construction has finished.
                mCharacterInfoUIController.StopVoiceOver();
                mSelectLastCharacterSelectionViewModel.Confirm();
                confirmLastMercSelection?.Invoke();
            });
            var availableMercenariesBinding =
                new HierarchicalCollectionBinding<ICharacterSelectionAgentViewModel,
                    CharacterSelectionAgentUIController>(
                    selectLastCharacterSelectionViewModel.AvailableAgents, OnAvailableMercenaryAdded,
                    OnAvailableMercenaryRemoved);
            BindingRepository.Add(availableMercenariesBinding);
            // Taken from the binding instead of being built here, so it holds the controllers the
            // binding created.
            mAvailableMercenaries = availableMercenariesBinding.CustomData;
            var characterInfoView = new CharacterDetailsView();
            characterInfoView.gameObject.transform.SetParent(mView.CharacterDetailsAnchor.gameObject.transform, false);
            mCharacterInfoUIController =
                new CharacterInfoUIController(characterInfoView, selectLastCharacterSelectionViewModel, true);
            BindingRepository.Initialize();
        }

        private CharacterSelectionAgentUIController
            OnAvailableMercenaryAdded(ICharacterSelectionAgentViewModel agentViewModel,
                BindingRepository bindingRepository)
        {
            // Clones the hidden template panel and activates the copy.
            var characterGameObject = mView.CharacterPanel.CloneAndActivate();

            return new CharacterSelectionAgentUIController(characterGameObject, agentViewModel,
                vm => OnSelectCharacter(vm));
        }

        private void OnAvailableMercenaryRemoved(ICharacterSelectionAgentViewModel agentViewModel,
            CharacterSelectionAgentUIController characterController)
        {
            // The controller is disposed before its game object is destroyed.
            characterController.Dispose();
            UnityEngine.Object.Destroy(characterController.GameObject);
        }

        private void OnSelectCharacter(ICharacterSelectionAgentViewModel agentViewModel)
        {
            mSelectLastCharacterSelectionViewModel.SetSelectedAgent(agentViewModel);
        }


        private void SelectedMercenariesChanged()
        {
            // For example, with two toggles active the count is 2, so the confirm button is
            // hidden; it shows again once exactly one toggle remains.
            if (mView.CharacterScreenPanel.GetActiveToggles() == 1)
            {
                mView.StartCampaignButton.gameObject.SetActive(true);
            }
            else
            {
                mView.StartCampaignButton.gameObject.SetActive(false);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            mCharacterInfoUIController.Dispose();
        }

        public override void Show(bool active)
        {
            base.Show(active);
            if (active)
            {
                // Clears any toggles left from the previous time the screen was open.
                mView.CharacterScreenPanel.UntoggleAll();
                // At least one available agent is required, because First() throws on an empty
                // list.
                UnityEventSystem.Instance.SetSelectedUIElement(mAvailableMercenaries.First().Value.GetToggle()
                    .gameObject);
            }
        }

        #endregion
    }
}
