/*
 * Declares a disposable panel contract. One SetData call hands the panel both players' infos, an
 * image view model, a door-closed callback and the helpers it needs to build and host a league
 * progression panel.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.UserInterface.LeagueProgressionPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadingImagePanel
{
	public interface ILoadingImagePanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		/// <summary>
		/// The caller keeps ownership of panel hosting: addPanel attaches a panel at an anchor, and
		/// removeAndDisposePanel both detaches and disposes it. createLeagueProgressionPanel builds
		/// the league panel for a given anchor.
		/// </summary>
		void SetData(IClientPlayerInfo me, IClientMasterImageViewModel clientMasterImageViewModel, IClientPlayerInfo opponent, Action onDoorsClosed, IUIContext uiContext, Func<IAnchorWrapper, ILeagueProgressionPanel> createLeagueProgressionPanel, ISeasonScoreService scoreService, Action<IUserInterfaceBase, IAnchorWrapper> addPanel, Action<IUserInterfaceBase> removeAndDisposePanel, ILeagueTierCalculator leagueTierCalculator);
	}
}
