/*
 * Declares the thank you dialog scene, whose SetData has the same signature as
 * IThankYouDialogPanel.SetData.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.ThankYouDialogScene
{
    public interface IThankYouDialogScene : IUserInterfaceScene
    {
        void SetData(IContentViewModel content, Action closeCallback, IUpdateDispatcher updateDispatcher);
    }
}
