/*
 * Declares a league action button panel contract. SetData takes the league view model, a function
 * that maps a MatchType to a promise of Nothing for showing the loadout and making a match, a
 * close callback, an update dispatcher and an error view.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueActionButtonPanel
{
	public interface ILeagueActionButtonPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(
			ILeagueViewModel viewModel,
			Func<MatchType, IPromise<Nothing>> showLoadoutAndMakeMatch,
			Action closeCallback,
			IUpdateDispatcher updateDispatcher,
			IErrorView errorView
		);
	}
}
