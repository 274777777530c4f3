/*
 * Declares a disposable mission welcome background that exposes textures for the left and right
 * teams and starts loading from a player's info.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.MissionWelcomeBackground
{
    using System;

    using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IMissionWelcomeBackground : IUserInterfaceBase, IValidProvider, IDisposable
    {
        ILogicSimpleTexture TeamLeft { get; }

        ILogicSimpleTexture TeamRight { get; }

        void StartLoading(IPlayerInfo playerInfo);
    }
}
