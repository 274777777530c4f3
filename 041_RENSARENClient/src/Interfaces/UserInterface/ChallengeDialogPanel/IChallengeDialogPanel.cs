/*
 * Dialog panel contract that exposes its cancel button, labels, textures and filled timer sprite
 * as properties, and receives a challengee view model and an update dispatcher.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.ChallengeDialogPanel
{
    public interface IChallengeDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        ILogicButton CancelButton { get; }
        ILogicLabel Timer { get; }
        ILogicLabel PlayerRank { get; }
        ILogicSimpleTexture LeagueIconSmall { get; }
        ILogicSimpleTexture AvatarIcon { get; }
        ILogicLabel PlayerLevel { get; }
        ILogicLabel PlayerName { get; }
        ILogicSprite TimerFilled { get; }

        /// <summary>
        /// The challengee arrives as an observable value, so the player being shown can be replaced
        /// after this call.
        /// </summary>
        void SetData(IObservableValue<IOtherPlayerViewModel> challengeeViewModel, IUpdateDispatcher updateDispatcher);
    }
}
