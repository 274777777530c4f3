/*
 * Declares a next label panel whose only input is an observable visibility flag, so the panel can
 * follow later changes to the bound value.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.NextLabelPanel
{
    using System;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;

    public interface INextLabelPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IObservableValue<bool> isVisible);
    }
}
