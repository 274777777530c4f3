/*
 * Adds a parameterless Confirm call to the shared character selection contract.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface ISelectLastCharacterSelectionViewModel : ICharacterSelectionViewModel, IVisibilityControllableViewModel
    {
        void Confirm();
    }
}
