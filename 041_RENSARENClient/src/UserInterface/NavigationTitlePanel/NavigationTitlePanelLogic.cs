/*
 * Describes the navigation title panel: a root panel holding intro and outro tweeners and a title
 * label, created in the constructor. Each SetData overload first builds an AnimationRepository
 * from the UI context, which binds the show and hide animations to the two tweeners. It then
 * writes the uppercased title and finally initializes the bindings and animations. CommonSetData
 * must run before CommonInitialize because the animation repository exists only after it. Dispose
 * works whether or not SetData was called.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.NavigationTitlePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.Animations;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.NavigationTitlePanel {
	public class NavigationTitlePanelLogic : AParsedUserInterfaceBase, INavigationTitlePanel {
		public ILogicPanel NavigationTitlePanel { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		public ILogicLabel Title { get; private set; }

		private AnimationRepository mAnimations;
		private readonly BindingRepository mBindings = new BindingRepository();

		public NavigationTitlePanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/NavigationTitlePanel", source) {
			CreateLogicInstances();
		}

		private void CreateLogicInstances() {
			LogicElementList = new List<ILogicElement>();

			NavigationTitlePanel = new LogicPanel(null, "/NavigationTitlePanel/NavigationTitlePanel");
			// The root is assigned to Panel instead of being added to LogicElementList; only the
			// three children are listed.
			Panel = NavigationTitlePanel;

			IntroTween = new LogicTweener(NavigationTitlePanel, "/NavigationTitlePanel/IntroTween");
			LogicElementList.Add(IntroTween);
			NavigationTitlePanel.Children.Add(IntroTween);

			OutroTween = new LogicTweener(NavigationTitlePanel, "/NavigationTitlePanel/OutroTween");
			LogicElementList.Add(OutroTween);
			NavigationTitlePanel.Children.Add(OutroTween);

			Title = new LogicLabel(NavigationTitlePanel, "/NavigationTitlePanel/Title");
			LogicElementList.Add(Title);
			NavigationTitlePanel.Children.Add(Title);
		}

		public override void Dispose() {
			// The animation repository exists only after SetData, whereas the bindings repository
			// is created with the object and is always disposed.
			if (mAnimations != null)
				mAnimations.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}

		private void CommonSetData(IUIContext uiContext) {
			// Each call creates a new repository from the context's update dispatcher and stores
			// it in mAnimations.
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
		}

		private void CommonInitialize() {
			mBindings.Initialize();
			mAnimations.Initialize();
		}

		public void SetData(ILeagueViewModel leagueViewModel, IUIContext uiContext) {
			CommonSetData(uiContext);

			// Bind Title
			var currentSeason = leagueViewModel.CurrentSeason;

			// Without a current season the previous season's name is used; either name is a
			// localization key whose translation is uppercased.
			if(currentSeason != null)
				Title.Text = LocalizationManager.Instance.TranslateText(currentSeason.Name).ToUpper();
			else
				Title.Text = LocalizationManager.Instance.TranslateText(leagueViewModel.PreviousSeason.Name).ToUpper();
			CommonInitialize();
		}

		public void SetData(string title, IUIContext uiContext) {
			CommonSetData(uiContext);

			// Bind Title
			Title.Text = title.ToUpper();
			CommonInitialize();
		}

		/// <summary>
		/// Nothing beyond element creation is needed here.
		/// </summary>
		override protected void InitializeLogicClass() {
		}
	}
}
