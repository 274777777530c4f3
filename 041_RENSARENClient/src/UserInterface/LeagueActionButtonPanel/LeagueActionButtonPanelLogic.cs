/*
 * Wraps the league panel's single button. SetData stores the view model, callbacks and error view,
 * and gives the close callback to the view model's season-transition scheduling. It ties the
 * button's visibility to IsValidSeason and wires the click. A click asks for a ranked match
 * through the supplied callback and ignores further clicks until the returned promise resolves or
 * fails. Success closes the panel; failure shows a localized error and logs it.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LeagueActionButtonPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.UserInterface.LeagueActionButtonPanel
{
	public class LeagueActionButtonPanelLogic : AParsedUserInterfaceBase, ILeagueActionButtonPanel
	{
		private Func<MatchType, IPromise<Nothing>> mShowLoadoutAndMakeMatch;
		private Action mCloseCallback;
      
		private readonly BindingRepository mBindings = new BindingRepository();

		private ILeagueViewModel mViewModel;
		private IErrorView mErrorView;
		/// <summary>
		/// True while a ranked-match request is pending; both the success and the error branch
		/// clear it, so the button works again afterwards.
		/// </summary>
		private bool mStartMatchClicked;

		public ILogicPanel LeagueActionButtonPanel { get; private set; }
		public ILogicButton Button { get; private set; }

		public LeagueActionButtonPanelLogic(AssetBundle source)
			: base(@"UserInterface/MetaUI/Panels/LeagueActionButtonPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();
			
			LeagueActionButtonPanel = new LogicPanel(
				null,
				"/LeagueActionButtonPanel/LeagueActionButtonPanel"
			);

			Panel = LeagueActionButtonPanel;

			Button = new LogicButton(LeagueActionButtonPanel, "/LeagueActionButtonPanel/ButtonGroup/Button");
			LogicElementList.Add(Button);
			LeagueActionButtonPanel.Children.Add(Button);
		}

		public override void Dispose()
		{
			mBindings.Dispose();
			// The panel disposes the view model it was given in SetData, so the caller must not
			// use it afterwards. If SetData was never called, there is no view model to dispose.
			if (mViewModel != null) mViewModel.Dispose();
			base.Dispose();
		}

		protected override void InitializeLogicClass()
		{
		}

		public void SetData(ILeagueViewModel viewModel, Func<MatchType, IPromise<Nothing>> showLoadoutAndMakeMatch, Action closeCallback, IUpdateDispatcher updateDispatcher, IErrorView errorView)
		{
			mErrorView = errorView;
			mViewModel = viewModel;
			// The close callback goes to the view model as well as being stored here, so a
			// scheduled season transition can invoke it too.
			mViewModel.ScheduleSeasonTransition(closeCallback);
			mCloseCallback = closeCallback;
			mShowLoadoutAndMakeMatch = showLoadoutAndMakeMatch;

			// Bind is used rather than BindOnce, so the button's visibility follows IsValidSeason;
			// the second binding logs each value it receives as a warning.
			mBindings.Bind(viewModel.IsValidSeason, Element.Visible(Button));
			mBindings.Bind(viewModel.IsValidSeason, b => Logger.Warning("LeagueActionButtonPanelLogic.SetData(): IsValidSeason switched to: {0}", b));

			mBindings.Click(Button, OnStartMatchClicked);

			mBindings.Initialize();
		}

		private void OnStartMatchClicked()
		{
			// Clicks that arrive while a request is pending do nothing.
			if(mStartMatchClicked) return;

			mStartMatchClicked = true;
			mShowLoadoutAndMakeMatch(MatchType.Ranked)
				.Then(p =>
				{
					mCloseCallback();
					mStartMatchClicked = false;
				})
				.OnError(p =>
				{
					mStartMatchClicked = false;
					// The error dialog's confirm callback is empty; only the message is shown, and
					// the error text goes to the log.
					mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("OkDialogue_LoadoutCouldNotBeRetrievedMessage"), () => { });
					Logger.Warning("LeagueActionButtonPanelLogic.OnStartMatchClicked(): Error:\n{0}", p.Error.Message);
				});
		}
	}
}
