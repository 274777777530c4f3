/*
 * Declares a disposable panel that raises OnJoinMission with JoinMissionEventArgs and receives a
 * show-loadout callback through SetData.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.MatchmakingPanel
{
	public interface IMatchmakingPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		event EventHandler<JoinMissionEventArgs> OnJoinMission;
		void SetData( Action showLoadout );
	}
}
