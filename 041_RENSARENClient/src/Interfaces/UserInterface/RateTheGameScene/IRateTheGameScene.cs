/*
 * Declares the scene-level counterpart of the rate-the-game dialog. It takes the same dispatcher
 * and rating callback, with a finished callback in place of onClose.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.RateTheGameScene
{
    using System;

    using RENSAREN.Core.Compability.Interfaces.Timing;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

    public interface IRateTheGameScene : IUserInterfaceScene, IDisposable
    {
        void SetData(IUpdateDispatcher updateDispatcher, Action onFinishedCallback, Action onRateCallback);
    }
}
