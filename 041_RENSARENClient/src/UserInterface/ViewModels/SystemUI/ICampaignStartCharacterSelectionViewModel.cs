/*
 * Adds to character selection a Confirm call that takes a difficulty, a tutorial skip flag and a
 * callback receiving an int, an int array and a bool.
 */
#region Using Directives

using System;

using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface ICampaignStartCharacterSelectionViewModel : ICharacterSelectionViewModel, IVisibilityControllableViewModel
    {
        void Confirm(int difficulty, bool skipTutorial, Action<int, int[], bool> confirmAction);
    }
}
