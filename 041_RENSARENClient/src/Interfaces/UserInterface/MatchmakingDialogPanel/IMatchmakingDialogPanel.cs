/*
 * Declares a disposable dialog that has no SetData and only raises OnDiscardJoinRequest.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.MatchmakingDialogPanel
{
	public interface IMatchmakingDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		event EventHandler OnDiscardJoinRequest;
	}
}
