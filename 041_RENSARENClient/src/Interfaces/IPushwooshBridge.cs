/*
 * A bridge that exposes an untyped game object and events for registration success and failure,
 * plus a getter interface.
 */
using System;

namespace RENSAREN.Client.Interfaces
{
    public interface IPushwooshBridge
    {
        object UncastGameObject { get; }
        event Action<string> OnRegistrationSucceeded;
        event Action<string> OnRegistrationFailed;
    }

    public interface IPushwooshBridgeGetter
    {
        IPushwooshBridge GetPushwooshBridge();
    }
}
