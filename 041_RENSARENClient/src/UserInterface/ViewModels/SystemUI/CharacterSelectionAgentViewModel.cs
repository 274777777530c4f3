/*
 * Builds a read-only view of one player character from an entity template and tracks whether it
 * may be picked. The parent selection view model calls UpdateCanSelect with the current selection
 * count, so CanSelect depends on this agent's own IsSelected flag and on how many of its siblings
 * are selected.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class CharacterSelectionAgentViewModel : ICharacterSelectionAgentViewModel
    {
        public IObservableVariable<bool> IsSelected { get; } = new ObservableBool();
        /// <summary>
        /// Starts true, so the agent is selectable before any selection count has been passed in.
        /// </summary>
        private readonly IObservableVariable<bool> mCanSelect = new ObservableBool(true);
        private readonly int mMaxSelectedAgents;

        public CharacterSelectionAgentViewModel(EntityTemplate entityTemplate, int maxSelectedAgents)
        {
            mMaxSelectedAgents = maxSelectedAgents;

            Name = entityTemplate.GetComponent<NameComponent>().Name;
            PortraitPath = entityTemplate.GetComponent<CharacterDefinitionComponent>().PortraitPath;
            AnimatedHeadPath = entityTemplate.GetComponent<CharacterDefinitionComponent>().AnimatedHeadPath;
            LongName = entityTemplate.GetComponent<CharacterDefinitionComponent>().LongName;
            Description = entityTemplate.GetComponent<CharacterDefinitionComponent>().Description;
            // Health comes from the template's status value with the fixed id 458753, truncated to
            // int by the cast.
            Health = (int)entityTemplate.GetComponent<StatusValueContainer>().GetById(458753).Value;
            Perks = entityTemplate.GetComponents<PerkComponent>();
            Id = entityTemplate.Id;
        }

        public IObservableValue<bool> CanSelect => mCanSelect;
        public string Name { get; }
        public string PortraitPath { get; }
        public string AnimatedHeadPath { get; }
        public int Id { get; }
        public string Description { get; }
        public string LongName { get; }
        public int Health { get; }
        public IEnumerable<PerkComponent> Perks { get; }

        public void UpdateCanSelect(int selectedAgentCount)
        {
            // A full selection blocks only unselected agents: with a limit of 2 and 2 selected, an
            // unselected agent gets false while a selected one keeps true and can still be
            // deselected.
            mCanSelect.Value = selectedAgentCount < mMaxSelectedAgents || IsSelected.Value;
        }
    }
}
