/*
 * Panel contract with two setup calls. SetData takes an observable incoming-challenges view model,
 * the received-challenges scene and a UI context. SetLevelUpData takes a level-up title panel and
 * an update dispatcher.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using System;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.ChallengesPanel
{
    public interface IChallengesPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IObservableVariable<IIncomingChallengeRequestsViewModel> incomingChallengeRequestsViewModel, IReceivedChallengesDialogScene receivedChallengesDialogScene, IUIContext uiContext);
        /// <summary>
        /// Same signature as SetLevelUpData on the chat bar panel contract.
        /// </summary>
        void SetLevelUpData(ILevelUpTitlePanel panel, IUpdateDispatcher updateDispatcher);
    }
}
