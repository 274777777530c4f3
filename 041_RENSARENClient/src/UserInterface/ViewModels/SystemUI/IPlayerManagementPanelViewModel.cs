/*
 * Declares a player management panel built on the base lobby contract, with player and mercenary
 * collections, Init and Apply calls, and disposal.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IPlayerManagementPanelViewModel : IMultiplayerLobbyViewModel, IDisposable
    {
        void Apply();

        void Init();

        IObservableCollection<IPlayerGroupViewModel> PlayerGroups { get; }
        IObservableCollection<IMercAssignmentGroupViewModel> MercAssignments { get; }
    }
}
