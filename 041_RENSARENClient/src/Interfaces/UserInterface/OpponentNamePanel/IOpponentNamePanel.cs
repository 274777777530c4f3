/*
 * Declares a panel bound to a combat player view model and an observable visibility flag. Its
 * SetData has the same shape as the own name panel's.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.OpponentNamePanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.CombatUi;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;

        public interface IOpponentNamePanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
            void SetData(IObservableValue<bool> isVisible, ICombatPlayerViewModel player);
    }
}
