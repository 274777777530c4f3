/*
 * Panel contract with no setup call. It exposes OK and cancel buttons, rank, level and name
 * labels, and an avatar texture for callers to fill and wire.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.ContentChallengePanel
{
    public interface IContentChallengePanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        ILogicButton CancelButton { get; }
        ILogicButton OkButton { get; }
        ILogicLabel PlayerRank { get; }
        ILogicSimpleTexture AvatarIcon { get; }
        ILogicLabel PlayerLevel { get; }
        ILogicLabel PlayerName { get; }
    }
}
