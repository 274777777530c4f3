/*
 * Declares one selectable agent: its id, observable selected and can-select flags, perks, short
 * and long names, description, portrait and animated head paths, and health. UpdateCanSelect is
 * given the current count of selected agents.
 */
#region Using Directives

using System.Collections.Generic;

using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface ICharacterSelectionAgentViewModel
    {
        int Id { get; }
        IObservableVariable<bool> IsSelected { get; }

        IObservableValue<bool> CanSelect { get; }

        IEnumerable<PerkComponent> Perks { get; }

        string Name { get; }
        string AnimatedHeadPath { get; }
        string LongName { get; }
        string Description { get; }
        string PortraitPath { get; }
        int Health { get; }

        void UpdateCanSelect(int selectedAgentCount);
    }
}
