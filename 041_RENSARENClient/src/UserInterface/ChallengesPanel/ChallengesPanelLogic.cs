/*
 * Builds a panel from a fixed asset path and exposes a challenge button, a count label, a scale
 * group and a settings icon, each found by its hierarchy path. SetData hides the button at first
 * and watches an observable incoming-requests view model. Each time that holds a non-null value, a
 * handler wires the click, the count and the enabled state, and hands the value to the
 * received-challenges dialog scene. Show re-reads the current count so the button and label match
 * it. SetLevelUpData instead hides the button and delays the end of this panel's hide until a
 * level-up title panel is hidden.
 */
using System.Globalization;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ChallengesPanel;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel;
using RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.ChallengesPanel
{
    /// <summary>
    /// Panel logic for the incoming-challenges button.
    /// </summary>
    public class ChallengesPanelLogic : AParsedUserInterfaceBase, IChallengesPanel, IValidProvider
    {
        private IReceivedChallengesDialogScene mReceivedChallengesDialogScene;
        private IObservableVariable<IIncomingChallengeRequestsViewModel> mIncomingChallengeRequestsViewModel;
        private AnimationRepository mAnimations;
        private IUIContext mUiContext;

		
		public ILogicPanel ChallengesPanel
		{
			get; private set;
		}
		
		public ILogicGameObject ChallengeScaleGroup
		{
			get; private set;
		}
		
		public ILogicButton ChallengeButton
		{
			get; private set;
		}
		
		public ILogicLabel ChallengeCount
		{
			get; private set;
		}
		
		public ILogicSprite SettingsIcon
		{
			get; private set;
		}
		
		
		
		
		
		
		
		private readonly BindingRepository mBindings = new BindingRepository();
		public ChallengesPanelLogic (UnityEngine.AssetBundle source) : base ("UserInterface/MetaUI/Panels/ChallengesPanel", source)
		{
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances()
		{
			// Each child element is added to both LogicElementList and the root panel's Children;
			// the root itself only becomes Panel.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			ChallengesPanel = new LogicPanel(null, "/ChallengesPanel/ChallengesPanel");
			Panel = (ChallengesPanel);
			ChallengeScaleGroup = new LogicGameObject(ChallengesPanel, "/ChallengesPanel/ChallengeScaleGroup");
			LogicElementList.Add(ChallengeScaleGroup);
      ChallengesPanel.Children.Add(ChallengeScaleGroup);
			ChallengeButton = new LogicButton(ChallengesPanel, "/ChallengesPanel/ChallengeScaleGroup/ChallengeButton");
			LogicElementList.Add(ChallengeButton);
      ChallengesPanel.Children.Add(ChallengeButton);
			ChallengeCount = new LogicLabel(ChallengesPanel, "/ChallengesPanel/ChallengeScaleGroup/ChallengeButton/ChallengeCountGroup/ChallengeCount");
			LogicElementList.Add(ChallengeCount);
      ChallengesPanel.Children.Add(ChallengeCount);
			SettingsIcon = new LogicSprite(ChallengesPanel, "/ChallengesPanel/ChallengeScaleGroup/ChallengeButton/SettingsIcon");
			LogicElementList.Add(SettingsIcon);
      ChallengesPanel.Children.Add(SettingsIcon);
		}

		
		public override void Dispose()
		{
			mBindings.Dispose();
			base.Dispose();
		}

	    public override void Show()
	    {
	        base.Show();

	        int incomingChallengeCount = 0;
            // Either the observable or its value may be null; the count then stays 0, which hides
            // the button.
            if(mIncomingChallengeRequestsViewModel != null && mIncomingChallengeRequestsViewModel.Value != null)
                incomingChallengeCount = mIncomingChallengeRequestsViewModel.Value.IncomingChallengeRequestCount.Value;

            OnIncomingChallengeCountChanged(incomingChallengeCount);
	    }
	    
		protected override void InitializeLogicClass()
		{
		}

		public void SetData(IObservableVariable<IIncomingChallengeRequestsViewModel> incomingChallengeRequestsViewModel, IReceivedChallengesDialogScene receivedChallengesDialogScene, IUIContext uiContext)
		{
		    mUiContext = uiContext;
		    mIncomingChallengeRequestsViewModel = incomingChallengeRequestsViewModel;
		    mReceivedChallengesDialogScene = receivedChallengesDialogScene;

		    // The button starts hidden until a count above zero arrives.
		    mBindings.BindOnce(false, Element.Visible(ChallengeButton));
		    // The handler runs only for non-null values and receives its own BindingRepository, on
		    // which the per-view-model bindings are registered.
		    mBindings.BindHierarchicalNotNull(incomingChallengeRequestsViewModel, OnIncomingChallengeRequestsViewModelChanged);

		    mBindings.Initialize();
		}

        public void SetLevelUpData(ILevelUpTitlePanel panel, IUpdateDispatcher updateDispatcher)
        {
            // Animation repository driven by the given update dispatcher.
            mAnimations = new AnimationRepository(updateDispatcher);

            ChallengeButton.Visible = false;

            // Hiding this panel waits until the level-up title panel is hidden before
            // base.HideFinished completes the hide.
            mAnimations.OnHide(this)
                .WaitForHidden(panel)
                .Do(base.HideFinished);

            // Both repositories are initialized after the hide sequence is registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        private void OnIncomingChallengeRequestsViewModelChanged(IIncomingChallengeRequestsViewModel incomingChallengeRequestsViewModel, BindingRepository bindings)
        {
            // The lambda captures this particular view model, so the click checks the count of the
            // value that was current when bound.
            bindings.Click(ChallengeButton, () => OnChallengeButtonClicked(incomingChallengeRequestsViewModel));
            bindings.Bind(incomingChallengeRequestsViewModel.IncomingChallengeRequestCount,
                                   OnIncomingChallengeCountChanged);
            // The button is disabled while the received-challenges dialog is running its show or
            // hide animation, by inverting IsShowHideAnimating.
            bindings.Bind(mReceivedChallengesDialogScene.ReceivedChallengesDialogPanel.IsShowHideAnimating, Element.Enabled(ChallengeButton), animating => !animating);

            // The dialog scene is given the same view model and the context stored by SetData.
            mReceivedChallengesDialogScene.SetData(incomingChallengeRequestsViewModel, mUiContext);
        }

	    private void OnIncomingChallengeCountChanged(int count)
	    {
            // The button shows only for a positive count; the label uses invariant culture, e.g. 3
            // becomes "3".
            ChallengeButton.Visible = count > 0;
            ChallengeCount.Text = count.ToString(CultureInfo.InvariantCulture);
	    }

	    private void OnChallengeButtonClicked(IIncomingChallengeRequestsViewModel incomingChallengeRequestsViewModel)
	    {
            // Ignores clicks when no requests remain, e.g. a count that dropped to 0 before the
            // hide took effect.
            if(incomingChallengeRequestsViewModel.IncomingChallengeRequestCount.Value <= 0)
                return;

            mReceivedChallengesDialogScene.Show();
	    }
	}
}
