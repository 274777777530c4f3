/*
 * Shows a "calculating rating" panel and closes it once the league rank is known and a configured
 * minimum wait has passed. The signup overload starts a timed animation that sets an observable
 * flag. It also combines that flag with the view model's rank-determined value through a
 * multi-binding. When both are true, the close callback runs and the league is displayed. The
 * other overloads only store a close callback or bind a title before initializing the bindings.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LeagueTierPanel;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using System;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeagueTierPanel
{
	public class LeagueTierPanelLogic : AParsedUserInterfaceBase, ILeagueTierPanel
	{
		/// <summary>
		/// Created only by the signup overload of SetData, so Dispose checks it for null.
		/// </summary>
		private AnimationRepository mAnimations;
		private ILeagueSignupViewModel mViewModel;
		private Action mCloseCallback;

		// Elements
		public ILogicPanel LeagueTierPanel { get; private set; }
		public ILogicSprite Progress { get; private set; }
		public ILogicLabel Title { get; private set; }

		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// Stays false until the wait animation finishes; it is one of the two inputs of the
		/// multi-binding.
		/// </summary>
		private readonly IObservableVariable<bool> mAnimationTimeFinished = new ObservableBool();

		// Constrcutors

		public LeagueTierPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/LeagueTierPanel", source)
		{
			CreateLogicInstances();
		}

		// User Interface functions

		private void CreateLogicInstances()
		{
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();

			LeagueTierPanel = new LogicPanel(null, "/LeagueTierPanel/LeagueTierPanel");
			Panel = LeagueTierPanel;
			Progress = new LogicSprite(LeagueTierPanel, "/LeagueTierPanel/ContentGroup/Progress");
			LogicElementList.Add(Progress); LeagueTierPanel.Children.Add(Progress);
			Title = new LogicLabel(LeagueTierPanel, "/LeagueTierPanel/ContentGroup/Title");
			LogicElementList.Add(Title); LeagueTierPanel.Children.Add(Title);
		}

		public override void Dispose()
		{
			if (mAnimations != null)
				mAnimations.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}

		protected override void InitializeLogicClass()
		{}

		// Public functions

		public void SetData(ILeagueSignupViewModel leagueSignup, Action onClose, IUIContext uiContext)
		{
			mCloseCallback = onClose;
			mViewModel = leagueSignup;
			// A new repository is created on each call, driven by the UI context's update
			// dispatcher.
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			// The chain starts at once, waits RankDeterminationWaitTime and then sets the flag to
			// true.
			mAnimations.TriggerImmediate().Wait(uiContext.Config.RankDeterminationWaitTime).Do(() => mAnimationTimeFinished.Value = true);
			mBindings.BindOnce(LocalizationManager.Instance.TranslateText("LeagueTierPanel_CalculateRating"), Element.Text(Title));
			// The combiner ANDs both values. If the rank is determined before the wait has
			// elapsed, the result stays false until mAnimationTimeFinished turns true.
			mBindings.MultiBind(leagueSignup.IsRankDetermined, mAnimationTimeFinished, ShouldTriggerInitialRankScreen, (determined, animFinished) => determined && animFinished);
			mBindings.Initialize();
			mAnimations.Initialize();
		}

		/// <summary>
		/// A false value does nothing. A true value closes the panel first and then asks the view
		/// model to display the league.
		/// </summary>
		private void ShouldTriggerInitialRankScreen(bool shouldTrigger)
		{
			if (shouldTrigger)
			{
				mCloseCallback();
				mViewModel.DisplayLeague();
			}
		}

		public void SetData(Action onClose)
		{
			mCloseCallback = onClose;
			// Stores the callback and initializes the repository without registering any new
			// binding.
			mBindings.Initialize();
		}

		public void SetData(string title)
		{
			mBindings.BindOnce(title, Element.Text(Title));
			mBindings.Initialize();
		}

		/// <summary>
		/// Calls the stored close callback only when the flag is true.
		/// </summary>
		private void Close(bool shellGenerationCompleted)
		{
			if (!shellGenerationCompleted)
				return;

			mCloseCallback();
		}
	}
}
