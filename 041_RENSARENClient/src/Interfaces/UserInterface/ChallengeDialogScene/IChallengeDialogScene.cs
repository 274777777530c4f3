/*
 * Scene-level contract set up with an outgoing challenge request view model, an error view, a UI
 * context and a float challenge timeout.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.ChallengeDialogScene
{
    public interface IChallengeDialogScene : IUserInterfaceScene, IDisposable
    {
        void SetData(IOutgoingChallengeRequestViewModel outgoingChallengeRequestViewModel, IErrorView errorView, IUIContext context, float challengeTimeout);
    }
}
