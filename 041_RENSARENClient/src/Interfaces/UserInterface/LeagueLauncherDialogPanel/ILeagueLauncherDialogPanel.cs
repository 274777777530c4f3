/*
 * Declares the league launcher dialog panel contract, set up in one SetData call. The call takes
 * the league and player view models, a loadout function returning a promise per MatchType, a close
 * callback and the UI context.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherDialogPanel
{
	public interface ILeagueLauncherDialogPanel : IUserInterfaceBase, IValidProvider
	{
		/// <summary>
		/// addPanel takes another IUserInterfaceBase together with an anchor wrapper to place it
		/// at. removePanel takes the panel alone, so the same panel reference is needed to take it
		/// out again.
		/// </summary>
		void SetData(
			ILeagueViewModel leagueViewModel,
			Func<MatchType, IPromise<Nothing>> showLoadout,
			Action closeCallback,
			Action<IUserInterfaceBase, IAnchorWrapper> addPanel,
			IPlayerViewModel playerViewModel,
			Action<IUserInterfaceBase> removePanel,
			IUIContext uiContext
		);
	}
}
