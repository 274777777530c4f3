/*
 * Drives a dialog panel that lets the player start an unranked match or search for players. The
 * constructor wraps each widget by its path, registering it in LogicElementList and under the root
 * panel. SetData must be called before use: it stores the callbacks, wires clicks, text input and
 * the view model's IsGenerating flag through a BindingRepository, and sets up show/hide tweens.
 * Starting a match runs the loadout delegate one request at a time, then either closes the dialog
 * or shows a localized error. Dispose releases the animations, the bindings and then the base.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.CasualLauncherDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using Logger = RENSAREN.Core.Compability.Logging.Logger;
using UnityEngine;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.UserInterface.CasualLauncherDialogPanel
{
    public class CasualLauncherDialogPanelLogic : AParsedUserInterfaceBase, ICasualLauncherDialogPanel
    {
		/// <summary>
		/// Stays null until SetData runs, which is why Dispose checks it.
		/// </summary>
		private AnimationRepository mAnimations;
		
		private readonly BindingRepository mBindings = new BindingRepository();
		
		/// <summary>
		/// True while a loadout promise is pending, so repeated clicks on the play button start no
		/// second request.
		/// </summary>
		private bool mStartMatchClicked;
		private Func<MatchType, IPromise<Nothing>> mShowLoadout;
		private Action mCloseCallback;
		private IErrorView mErrorView;
		/// <summary>
		/// Set by every text change in the input and cleared by ClearSearch, so a clear with
		/// nothing typed since the last clear leaves the view model alone.
		/// </summary>
		private bool mTextChanged;
		private ILeaguePlayerSearchViewModel mLeaguePlayerSearchViewModel;
		public ILogicPanel CasualLauncherDialogPanel { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		public ILogicButton CancelButton { get; private set; }
		public ILogicGameObject PlayCasualButtonGroup { get; private set; }
		public ILogicButton PlayCasualButton { get; private set; }
		public ILogicGameObject LoadingGroup { get; private set; }
		public ILogicGameObject SearchElementsGroup { get; private set; }
		public ILogicInput Input { get; private set; }
		public ILogicButton ButtonClear { get; private set; }
		public ILogicButton SearchButton { get; private set; }
		
		/// <summary>
		/// All element properties exist once the constructor returns, but no bindings or animations
		/// exist until SetData.
		/// </summary>
		public CasualLauncherDialogPanelLogic(AssetBundle source) : base( "UserInterface/MetaUI/Panels/CasualLauncherDialogPanel", source )
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();

			// The root panel has no parent and becomes the base's Panel. Every later element is
			// parented to it, added to LogicElementList and added to Children; a new element needs
			// all three steps.
			CasualLauncherDialogPanel = new LogicPanel( null, "/CasualLauncherDialogPanel/CasualLauncherDialogPanel" );
			Panel = CasualLauncherDialogPanel;
			IntroTween = new LogicTweener(CasualLauncherDialogPanel, "/CasualLauncherDialogPanel/IntroTween");
			LogicElementList.Add(IntroTween);
			CasualLauncherDialogPanel.Children.Add(IntroTween);
			OutroTween = new LogicTweener(CasualLauncherDialogPanel, "/CasualLauncherDialogPanel/OutroTween");
			LogicElementList.Add(OutroTween);
			CasualLauncherDialogPanel.Children.Add(OutroTween);
			CancelButton = new LogicButton(CasualLauncherDialogPanel, "/CasualLauncherDialogPanel/TitleGroup/CancelButtonGroup/CancelButton");
			LogicElementList.Add(CancelButton);
			CasualLauncherDialogPanel.Children.Add(CancelButton);
			PlayCasualButtonGroup = new LogicGameObject(CasualLauncherDialogPanel, "/CasualLauncherDialogPanel/RandomGroup/PlayCasualGroup/PlayCasualButtonGroup");
			LogicElementList.Add(PlayCasualButtonGroup);
			CasualLauncherDialogPanel.Children.Add(PlayCasualButtonGroup);
			PlayCasualButton = new LogicButton(CasualLauncherDialogPanel, "/CasualLauncherDialogPanel/RandomGroup/PlayCasualGroup/PlayCasualButtonGroup/PlayCasualButton");
			LogicElementList.Add(PlayCasualButton);
			CasualLauncherDialogPanel.Children.Add(PlayCasualButton);
			LoadingGroup = new LogicGameObject(CasualLauncherDialogPanel, "/CasualLauncherDialogPanel/FriendsGroup/LoadingGroup");
			LogicElementList.Add(LoadingGroup);
			CasualLauncherDialogPanel.Children.Add(LoadingGroup);
			SearchElementsGroup = new LogicGameObject(CasualLauncherDialogPanel, "/CasualLauncherDialogPanel/FriendsGroup/SearchElementsGroup");
			LogicElementList.Add(SearchElementsGroup);
			CasualLauncherDialogPanel.Children.Add(SearchElementsGroup);
			Input = new LogicInput(CasualLauncherDialogPanel, "/CasualLauncherDialogPanel/FriendsGroup/SearchElementsGroup/Input");
			LogicElementList.Add(Input);
			CasualLauncherDialogPanel.Children.Add(Input);
			ButtonClear = new LogicButton(CasualLauncherDialogPanel, "/CasualLauncherDialogPanel/FriendsGroup/SearchElementsGroup/ButtonClear");
			LogicElementList.Add(ButtonClear);
			CasualLauncherDialogPanel.Children.Add(ButtonClear);
			SearchButton = new LogicButton(CasualLauncherDialogPanel, "/CasualLauncherDialogPanel/FriendsGroup/SearchElementsGroup/SearchButtonGroup/SearchButton");
			LogicElementList.Add(SearchButton);
			CasualLauncherDialogPanel.Children.Add(SearchButton);
		}

		public override void Dispose()
		{
			if (mAnimations != null)
				mAnimations.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}

        /// <summary>
        /// Left empty because the wiring needs the callbacks and UI context that only SetData
        /// receives.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            
        }
        
        public void SetData(Func<MatchType, IPromise<Nothing>> showLoadout, IErrorView errorView, Action closeCallback, ILeaguePlayerSearchViewModel leaguePlayerSearchViewModel, IUIContext uiContext)
        {
			mLeaguePlayerSearchViewModel = leaguePlayerSearchViewModel;
			mErrorView = errorView;
            mCloseCallback = closeCallback;
            mShowLoadout = showLoadout;

			// Dereferences uiContext for its UpdateDispatcher, so uiContext must not be null.
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			mBindings.Click(CancelButton, closeCallback);
			mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, OutroTween, this);
			mBindings.Click(PlayCasualButton, OnStartMatchClicked);

			mBindings.Bind(mLeaguePlayerSearchViewModel.IsGenerating, LoadingGroup.Enabled());
			// The input has two TextChanged bindings: this one copies the text into SearchString,
			// and the one further down toggles the search button and marks the text as changed.
			mBindings.TextChanged(Input, mLeaguePlayerSearchViewModel.SearchString.SetValue());
			mBindings.Click(SearchButton, mLeaguePlayerSearchViewModel.Search);
			mBindings.TextSubmitted(Input, OnTextSubmitted);

			// ButtonClear has two click bindings: one resets the view model's search, the other
			// empties the input field.
			mBindings.Click(ButtonClear, ClearSearch);
			mBindings.Click(ButtonClear, () => Input.Text = string.Empty);
			mBindings.TextChanged(Input, OnTextChanged);

			// Called before the bindings and animations are initialized.
			leaguePlayerSearchViewModel.SwitchToFriends();
			mBindings.Initialize();
			mAnimations.Initialize();
		}
		
		/// <summary>
		/// Enter starts a search only for non-empty text; an empty submit is ignored.
		/// </summary>
		private void OnTextSubmitted(object sender, TextSubmittedEventArgs args)
		{
			if ( ! string.IsNullOrEmpty(args.SubmittedValue) )
				mLeaguePlayerSearchViewModel.Search();
		}
		
		/// <summary>
		/// Typing "a" enables the search button; deleting back to "" disables it. mTextChanged
		/// becomes true in both cases.
		/// </summary>
		private void OnTextChanged(string text)
		{
			SearchButton.IsEnabled = ! string.IsNullOrEmpty(text);
			mTextChanged = true;
		}

		/// <summary>
		/// After "abc" is typed, the first clear calls the view model's ClearSearch. A second clear
		/// with no typing in between skips it.
		/// </summary>
		private void ClearSearch()
		{
			if ( mTextChanged )
				mLeaguePlayerSearchViewModel.ClearSearch();
			mTextChanged = false;
		}
		
		/// <summary>
		/// The first click sets the flag and requests an Unranked loadout. Further clicks return at
		/// once until the promise resolves or fails.
		/// </summary>
		private void OnStartMatchClicked()
		{
			if ( mStartMatchClicked )
				return;
			mStartMatchClicked = true;
			mShowLoadout.Invoke(MatchType.Unranked)
				.Then(p => 
				{
					// On success the dialog closes through the stored callback, then the flag
					// resets.
					mCloseCallback();
					mStartMatchClicked = false;
				})
				.OnError(p =>
				{
					// The flag resets before the error is shown, so the player can try again.
					mStartMatchClicked = false;
					OnLoadoutError(p.Error.Message);
				});
		}
		
		/// <summary>
		/// Shows a translated message whose dismiss action does nothing, and logs the raw error
		/// text as a warning.
		/// </summary>
		private void OnLoadoutError(string errorLogMessage)
		{
			mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("OkDialogue_LoadoutCouldNotBeRetrievedMessage"), () => {});
			Logger.Warning("CasualLauncherDialogPanelLogic.OnLoadoutError():  Error:\n{0}", errorLogMessage);
		}
	}
}
