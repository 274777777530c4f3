/*
 * Declares a disposable ready scene that takes a back button callback and a flag marking scripted
 * missions.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ReadyScene
{
    using System;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

    public interface IReadyScene : IUserInterfaceScene, IDisposable
    {
        void SetData(Action backButtonCallback, bool isScriptedMission);
    }
}
