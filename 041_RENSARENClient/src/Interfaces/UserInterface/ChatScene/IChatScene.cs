/*
 * Scene-level contract that exposes its scroll chat panel as a read-only property and is
 * disposable.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using System;
using RENSAREN.Client.Interfaces.UserInterface.ScrollChatPanel;

namespace RENSAREN.Client.Interfaces.UserInterface.ChatScene
{
    public interface IChatScene : IUserInterfaceScene, IDisposable
    {
        IScrollChatPanel ScrollChatPanel { get; }
    }
}
