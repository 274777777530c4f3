/*
 * Declares one mercenary assignment row with a plain player index: observable mercenary id, player
 * id, portrait and name. It has calls to set the mercenary, toggle the player, or assign a player
 * id.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IMercAssignmentGroupViewModel
    {
        int PlayerIndex { get; }

        IObservableValue<int> MercenaryId { get; }

        IObservableValue<int> PlayerId { get; }

        IObservableValue<string> MercPortrait { get; }

        IObservableValue<string> Name { get; }

        void SetMercenaryId(int mercenaryId);
        void TogglePlayer();

        void AssignToPlayer(int playerId);
    }
}
