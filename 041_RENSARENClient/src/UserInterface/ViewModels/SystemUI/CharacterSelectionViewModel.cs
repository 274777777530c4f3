/*
 * Holds the player-agent view models built from static data and recounts the selected ones
 * whenever any agent's IsSelected changes. That count drives each agent's CanSelect and the shared
 * CanConfirm flag. Confirm hides the view, gathers the ids of the selected agents, clears every
 * selection and passes the ids, with the chosen difficulty and tutorial flag, to the caller's
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class CharacterSelectionViewModel : AVisibilityControllableViewModel, ICampaignStartCharacterSelectionViewModel, ICharacterSelectionViewModel
    {
        private IMainMenuManager mMainMenuManager;

        public IObservableCollection<ICharacterSelectionAgentViewModel> AvailableAgents { get; } = new ObservableCollection<ICharacterSelectionAgentViewModel>(new List<ICharacterSelectionAgentViewModel>());
        private readonly IObservableVariable<bool> mCanConfirm = new ObservableBool();
        private readonly IObservableVariable<ICharacterSelectionAgentViewModel> mCurrentSelectedAgent = new ObservableVariable<ICharacterSelectionAgentViewModel>();
        /// <summary>
        /// Serves both as the limit handed to each agent and as the exact count needed to confirm.
        /// </summary>
        private readonly int mMaxSelectedAgents = 2;

        public CharacterSelectionViewModel(IStaticData staticData)
        {
            foreach (var agentTemplate in staticData.GameData.EntityDefinitions.GetPlayerAgentTemplates())
            {
                var agent = new CharacterSelectionAgentViewModel(agentTemplate, mMaxSelectedAgents);
                AvailableAgents.Add(agent);
                agent.IsSelected.ValueChanged += OnSelectedChanged;
            }

            // Runs the handler once by hand, so CanSelect and CanConfirm reflect zero selected
            // agents before any change event; the argument is not read.
            OnSelectedChanged(true);
        }

        public void SetSelectedAgent(ICharacterSelectionAgentViewModel agentViewModel)
        {
            // Only tracks the focused agent and leaves every IsSelected flag unchanged.
            mCurrentSelectedAgent.Value = agentViewModel;
        }

        public void Confirm(int difficulty, bool skipTutorial, Action<int, int[], bool> confirmAction)
        {
            Hide();
            // Ids are gathered before ResetSelectedAgents clears the flags, and they follow the
            // order of AvailableAgents rather than the order in which agents were picked.
            var selectedAgents = AvailableAgents.Where(mercenary => mercenary.IsSelected.Value).Select(mercenary => mercenary.Id).ToArray();
            ResetSelectedAgents();
            
            confirmAction?.Invoke(difficulty, selectedAgents, skipTutorial);
        }

        private void ResetSelectedAgents()
        {
            foreach (var agent in AvailableAgents)
            {
                agent.IsSelected.Value = false;
            }

            mCurrentSelectedAgent.Value = null;
        }

        public IObservableValue<bool> CanConfirm => mCanConfirm;
        public IObservableValue<ICharacterSelectionAgentViewModel> CurrentSelectedAgent => mCurrentSelectedAgent;

        private void OnSelectedChanged(bool value)
        {
            var selectedCount = AvailableAgents.Count(a => a.IsSelected.Value);
            
            foreach (var agent in AvailableAgents)
            {
                agent.UpdateCanSelect(selectedCount);
            }

            // Confirming needs exactly the limit, so with a limit of 2, a single selected agent
            // leaves CanConfirm false.
            mCanConfirm.Value = selectedCount == mMaxSelectedAgents;
        }

        public void Initialize(IMainMenuManager mainMenuManager)
        {
            mMainMenuManager = mainMenuManager;
        }
    }
}
