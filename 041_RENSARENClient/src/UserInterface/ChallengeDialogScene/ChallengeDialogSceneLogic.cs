/*
 * Builds a scene from a black-screen panel and a challenge dialog panel, each attached to its own
 * centred anchor, and drives it from an outgoing challenge request view model passed to SetData.
 * Bindings show or hide the whole scene as the request's IsActive flag changes, and redraw the
 * countdown label and fill bar from TimeLeft against the timeout given to SetData. The cancel
 * button forwards to the view model's Cancel, and a declined event opens a localized error
 * message. Dispose detaches the declined handler and disposes the view model, so it relies on
 * SetData having run first.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL2;
using RENSAREN.Client.Interfaces.UserInterface.ChallengeDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.ChallengeDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.BlackScreenPanelL2;
using RENSAREN.Client.UserInterface.ChallengeDialogPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ChallengeDialogScene
{
    /// <summary>
    /// Scene logic for the outgoing challenge dialog; panel references are fixed at construction,
    /// while view-model state arrives later through SetData.
    /// </summary>
    public class ChallengeDialogSceneLogic : ABaseUserInterfaceScene, IChallengeDialogScene
    {
        private IOutgoingChallengeRequestViewModel mOutgoingChallengeRequestViewModel;
        private IErrorView mErrorView;
        /// <summary>
        /// Denominator for the timer fill fraction, taken from the challengeTimeout argument of
        /// SetData.
        /// </summary>
        private float mTimerMax;
        private IUserHistoryEntry mHistoryEntry;
        private IUIContext mContext;
	public IAnchorWrapper _Anchor_BlackScreen0 { get; private set; }
	public IAnchorWrapper _Anchor_ChallengeDialog1 { get; private set; }
	public IBlackScreenPanelL2 BlackScreenPanelL2 { get; private set; }
	public IChallengeDialogPanel ChallengeDialogPanel { get; private set; }

	
	/// <summary>
	/// Panels are yielded black screen first, then dialog, the same order in which they are
	/// attached in the constructor.
	/// </summary>
	public override IEnumerable<IUserInterfaceBase> Panels
	{
		get
		{
			yield return BlackScreenPanelL2;
			yield return ChallengeDialogPanel;
		}
	}
	
	
	public override IEnumerable<IAnchorWrapper> Anchors
	{
		get
		{
			yield return _Anchor_BlackScreen0;
			yield return _Anchor_ChallengeDialog1;
		}
	}

	/// <summary>
	/// Convenience constructor that builds default logic for both panels with a null asset source
	/// and delegates to the main constructor.
	/// </summary>
	public ChallengeDialogSceneLogic(ILogicRoot logicRoot): this(logicRoot, new BlackScreenPanelL2Logic(null), new ChallengeDialogPanelLogic(null)){}
	
		
		private readonly BindingRepository mBindings = new BindingRepository();
		public ChallengeDialogSceneLogic(
		ILogicRoot logicRoot
		, IBlackScreenPanelL2 blackscreenpanell2, IChallengeDialogPanel challengedialogpanel
		) : base (logicRoot)
		{
			// Anchor centred with zero offsets; the panel is attached before its position is
			// adjusted.
			_Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
			BlackScreenPanelL2 = blackscreenpanell2;
			logicRoot.AttachPanelToAnchor(BlackScreenPanelL2, _Anchor_BlackScreen0);
			// Keeps the attached panel's x and y and forces z to 0, so both panels share one depth
			// plane.
			BlackScreenPanelL2.Position = new Vector3(BlackScreenPanelL2.Position.x, BlackScreenPanelL2.Position.y,0);
 _Anchor_ChallengeDialog1 = logicRoot.CreateAnchor("_Anchor_ChallengeDialog1", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
			ChallengeDialogPanel = challengedialogpanel;
			logicRoot.AttachPanelToAnchor(ChallengeDialogPanel, _Anchor_ChallengeDialog1);
			ChallengeDialogPanel.Position = new Vector3(ChallengeDialogPanel.Position.x, ChallengeDialogPanel.Position.y,0);
			InitializeLogic();
		}
		
		private void InitializeLogic()
		{
		}
		
		public override void Dispose()
		{

                if(mHistoryEntry != null)
                    mHistoryEntry.Dispose();
                // Detaches the declined handler before disposing the view model, so no callback
                // reaches this scene afterwards.
                mOutgoingChallengeRequestViewModel.OnChallengeDeclinedEvent -= OnChallengeDeclined;
                mOutgoingChallengeRequestViewModel.Dispose();

                // Bindings are released before base.Dispose tears down the panels they point at.
                mBindings.Dispose();
			base.Dispose();
		}

		
		public void SetData(IOutgoingChallengeRequestViewModel outgoingChallengeRequestViewModel,  IErrorView errorView, IUIContext context, float challengeTimeout)

		{
                mContext = context;
                Hidden += OnAllPanelsHidden;
                mTimerMax = challengeTimeout;
                mErrorView = errorView;
                mOutgoingChallengeRequestViewModel = outgoingChallengeRequestViewModel;
                mOutgoingChallengeRequestViewModel.OnChallengeDeclinedEvent += OnChallengeDeclined;

                // The dialog panel gets the challengee's view model and the context's update
                // dispatcher for its own bindings.
                ChallengeDialogPanel.SetData(mOutgoingChallengeRequestViewModel.ChallengeeViewModel, context.UpdateDispatcher);

                // Visibility of the whole scene follows IsActive: true calls Show, false calls
                // Hide.
                mBindings.Bind(mOutgoingChallengeRequestViewModel.IsActive, OnActiveChanged);
                mBindings.Bind(mOutgoingChallengeRequestViewModel.TimeLeft, FormatTimeLeft);
                mBindings.Click(ChallengeDialogPanel.CancelButton, OnCancelButtonClicked);

                // Initialize runs only after every binding and click handler is registered.
                mBindings.Initialize();
		}

            private void OnAllPanelsHidden()
            {
                if(mHistoryEntry != null)
                    mHistoryEntry.Dispose();
            }

            private void OnChallengeDeclined(ChallengeRequestAbortCode abortCode)
            {
                var message = LocalizationManager.Instance.TranslateText("ChallengePlayer_UponChallengeDeclined_Message");
                var title = LocalizationManager.Instance.TranslateText("ChallengePlayer_UponChallengeDeclined_Title");
                // The callback is empty, so closing the message has no further effect on this
                // scene.
                mErrorView.ShowErrorMessage(message, () => {}, title);
            }

            private void OnCancelButtonClicked()
            {
                mOutgoingChallengeRequestViewModel.Cancel();
            }

            private void FormatTimeLeft(float timeLeft)
            {
                // "{0:00}" prints at least two digits with no decimals, e.g. 7.6 becomes "08" and
                // 3.2 becomes "03".
                ChallengeDialogPanel.Timer.Text = string.Format("{0:00}", timeLeft);
                // Fill is the remaining fraction of the timeout, e.g. 12 seconds left of 30 gives
                // 0.4.
                ChallengeDialogPanel.TimerFilled.FillAmount = timeLeft / mTimerMax;
            }

            private void OnActiveChanged(bool active)
            {
                if (active)
                {
                    Show();
                }
                else
                {
                    Hide();
                }
            }
	
	}
}
