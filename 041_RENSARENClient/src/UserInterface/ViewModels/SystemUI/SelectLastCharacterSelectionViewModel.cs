/*
 * Offers the player agent templates not already in use, lets the user pick exactly one, and stores
 * the chosen template id on the campaign entity's status values. Every selection flag change
 * recounts the selections, passes the count to each agent so it can decide whether it is still
 * selectable, and enables confirmation only at a count of one.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.Unity.NGUI.DataBinding;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Logging;


namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class SelectLastCharacterSelectionViewModel : AVisibilityControllableViewModel, ISelectLastCharacterSelectionViewModel
    {
        private readonly IGameworldInstance mGameworldInstance;
        
        private readonly IObservableVariable<bool> mCanConfirm = new ObservableBool();
        private readonly IObservableVariable<ICharacterSelectionAgentViewModel> mCurrentSelectedAgent = new ObservableVariable<ICharacterSelectionAgentViewModel>();
        public IObservableCollection<ICharacterSelectionAgentViewModel> AvailableAgents { get; } = new ObservableCollection<ICharacterSelectionAgentViewModel>(new List<ICharacterSelectionAgentViewModel>());
        
        private readonly int mMaxSelectedAgents = 1;
        /// <summary>
        /// Templates whose id is in currentAgentTemplateIds are skipped, so with templates 1, 2, 3
        /// and current ids {2} only 1 and 3 are offered.
        /// </summary>
        public SelectLastCharacterSelectionViewModel(IGameworldInstance gameworldInstance, List<int> currentAgentTemplateIds)
        {
            mGameworldInstance = gameworldInstance;
            
            var agents = gameworldInstance.StaticData.GameData.EntityDefinitions.GetPlayerAgentTemplates();
            foreach (var agent in agents)
            {
                if (currentAgentTemplateIds.Contains(agent.Id))
                {
                    continue;
                }

                var viewModel = new CharacterSelectionAgentViewModel(agent, mMaxSelectedAgents);
                AvailableAgents.Add(viewModel);
                viewModel.IsSelected.ValueChanged += OnSelectedChanged;
            }

            // The argument is ignored; this call sets every agent's selectable state and
            // CanConfirm before any selection event has fired.
            OnSelectedChanged(true);
        }

        /// <summary>
        /// Only tracks which agent is focused; it changes no IsSelected flag and does not affect
        /// CanConfirm.
        /// </summary>
        public void SetSelectedAgent(ICharacterSelectionAgentViewModel agentViewModel)
        {
            mCurrentSelectedAgent.Value = agentViewModel;
        }

        public void Confirm()
        {
            // The view is hidden before validation, so it closes even when the count check fails
            // and nothing is stored.
            Hide();
            
            int[] selectedAgents = AvailableAgents
                .Where(mercenary => mercenary.IsSelected.Value)
                .Select(mercenary => mercenary.Id)
                .ToArray();
            
            // With too many selections the flags stay set and nothing is written.
            if (selectedAgents.Length > mMaxSelectedAgents)
            {
                Logger.Default.Error($"Not more than {mMaxSelectedAgents} agents allowed.");
                return;
            }
            
            // Flags are cleared before the write, so the list holds no selection afterwards.
            ResetSelectedAgents();

            if (selectedAgents.Length == 1)
            {
                var agentId = selectedAgents[0];
                // If the campaign entity has no StatusValueContainer, the choice is dropped
                // without any message.
                if (mGameworldInstance.CampaignEntity.TryGetComponent<StatusValueContainer>(out var statusValueContainer))
                {
                    statusValueContainer.SetUnmodifiedValue(1638406, agentId);
                }
            }
        }

        private void ResetSelectedAgents()
        {
            foreach (var agent in AvailableAgents)
            {
                agent.IsSelected.Value = false;
            }
        }
        
        public IObservableValue<bool> CanConfirm => mCanConfirm;
        public IObservableValue<ICharacterSelectionAgentViewModel> CurrentSelectedAgent => mCurrentSelectedAgent;

        private void OnSelectedChanged(bool value)
        {
            int selectedCount = AvailableAgents.Count((a) => a.IsSelected.Value);

            foreach (var agent in AvailableAgents)
            {
                agent.UpdateCanSelect(selectedCount);
            }
            
            // Zero selections or more than one disable confirm; for example, three agents with one
            // selected give a count of 1, which enables it.
            mCanConfirm.Value = selectedCount == 1;
        }
    }
}
