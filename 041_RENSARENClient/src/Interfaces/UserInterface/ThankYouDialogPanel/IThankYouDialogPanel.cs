/*
 * Declares a thank you dialog panel filled from a content view model, a close callback and an
 * update dispatcher, the same arguments its scene takes.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.ThankYouDialogPanel
{
    public interface IThankYouDialogPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(IContentViewModel content, Action closeCallback, IUpdateDispatcher updateDispatcher);
    }
}
