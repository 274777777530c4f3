/*
 * Declares a panel bound to a combat player view model, named info here, and an observable
 * visibility flag. It mirrors the opponent name panel's SetData.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.OwnNamePanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.CombatUi;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;

    public interface IOwnNamePanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IObservableValue<bool> isVisible, ICombatPlayerViewModel info);
    }
}
