/*
 * Declares a disposable mission welcome dialog panel with two parameterless calls, one to start
 * loading and one to signal that the mission is ready.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.MissionWelcomeDialogPanel
{
    using System;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IMissionWelcomeDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void StartLoading();

        void OnMissionReady();
    }
}
