/*
 * Drives the coupon code entry dialog. After construction builds wrappers for the input field,
 * failure label, tweens, buttons and processing indicator, SetData stores the callbacks and wires
 * cancel, back input and confirm. Confirm sends the entered text to the coupon redeemer. A
 * successful response closes this scene and then opens a claim scene for the matching package. A
 * failed response or a rejected promise restores the buttons and shows a localized message. A
 * shared observable flag marks a claim in flight and blocks cancel and back while true. SetData
 * must run before any click, since every handler reads fields it sets.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimScene;
using RENSAREN.Client.Interfaces.UserInterface.CouponDialogPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
using UnityEngine;
using AnimationRepository = RENSAREN.Client.UserInterface.Animations.AnimationRepository;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.UserInterface.CouponDialogPanel
{
    public class CouponDialogPanelLogic : AParsedUserInterfaceBase, ICouponDialogPanel
    {
        public ILogicPanel CouponDialogPanel { get; private set; }
        public ILogicInput Input { get; private set; }
        public ILogicLabel FailedText { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        public ILogicButton CancelButton { get; private set; }
        public ILogicGameObject ConfirmButtonGroup { get; private set; }
        public ILogicButton ConfirmButton { get; private set; }
        public ILogicGameObject ProcessingGroup { get; private set; }
        private readonly BindingRepository mBindings = new BindingRepository();
        private AnimationRepository mAnimations;
        private IClientCouponRedeemer mClientCouponRedeemer;
        private Func<ICouponClaimScene> mCreateCouponClaimScene;
        private Action<Action> mCloseScene;
        /// <summary>
        /// The caller owns this claim-in-flight flag. SetButtonsProcessing writes it, and OnCancel
        /// and the back-input entry read it.
        /// </summary>
        private IObservableVariable<bool> mIsClaiming;
        private Action mOnFinished;
        private IUIContext mUiContext;
        /// <summary>
        /// History entry for the back input, created in SetData and disposed and cleared in
        /// Dispose.
        /// </summary>
        private IUserHistoryEntry mUserInputAction;

        /// <summary>
        /// Filled once when the type is first initialized. Each text is translated at that moment,
        /// so the messages follow the language active then. Codes not listed here fall through to
        /// the fallback in MapMessageToLocaMessage.
        /// </summary>
        private static readonly Dictionary<string, string> sErrorMessageMap = new Dictionary<string, string>
        {
            { "AccountLimitReached", LocalizationManager.Instance.TranslateText("Coupon_ReturnCode_AccountLimitReached") },
            { "PackageLimitReached", LocalizationManager.Instance.TranslateText("Coupon_ReturnCode_PackageLimitReached") },
            { "OnlyUsableAtRegistration", LocalizationManager.Instance.TranslateText("Coupon_ReturnCode_OnlyUsableAtRegistration") },
            { "Expired", LocalizationManager.Instance.TranslateText("Coupon_ReturnCode_Expired") },
            { "NotStarted", LocalizationManager.Instance.TranslateText("Coupon_ReturnCode_NotStarted") },
            { "DoesNotExist", LocalizationManager.Instance.TranslateText("Coupon_ReturnCode_DoesNotExist") },
            { "CouponIdNotProvided", LocalizationManager.Instance.TranslateText("Coupon_ReturnCode_CouponIdNotProvided") },
            { "AlreadyClaimed", LocalizationManager.Instance.TranslateText("Coupon_ReturnCode_AlreadyClaimed") },
            { "CouponNotExists", LocalizationManager.Instance.TranslateText("Coupon_ReturnCode_CouponNotExists") },
            { "AppKeyDoesNotMatch", LocalizationManager.Instance.TranslateText("Coupon_ReturnCode_AppKeyDoesNotMatch") }
        };

        public CouponDialogPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/CouponDialogPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            // The root panel has no parent and also becomes the base Panel; all other elements are
            // created with it as parent.
            CouponDialogPanel = new LogicPanel(null, "/CouponDialogPanel/CouponDialogPanel");
            Panel = CouponDialogPanel;

            Input = new LogicInput(CouponDialogPanel, "/CouponDialogPanel/ContentGroup/InputGroup/Input");
            LogicElementList.Add(Input);
            CouponDialogPanel.Children.Add(Input);

            FailedText = new LogicLabel(CouponDialogPanel, "/CouponDialogPanel/ContentGroup/FailedText");
            LogicElementList.Add(FailedText);
            CouponDialogPanel.Children.Add(FailedText);

            IntroTween = new LogicTweener(CouponDialogPanel, "/CouponDialogPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            CouponDialogPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(CouponDialogPanel, "/CouponDialogPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            CouponDialogPanel.Children.Add(OutroTween);

            CancelButton = new LogicButton(CouponDialogPanel, "/CouponDialogPanel/TitleGroup/CancelButtonGroup/CancelButton");
            LogicElementList.Add(CancelButton);
            CouponDialogPanel.Children.Add(CancelButton);

            ConfirmButtonGroup = new LogicGameObject(CouponDialogPanel, "/CouponDialogPanel/ConfirmButtonGroup");
            LogicElementList.Add(ConfirmButtonGroup);
            CouponDialogPanel.Children.Add(ConfirmButtonGroup);

            // ConfirmButton's path lies under ConfirmButtonGroup, but it is registered as a direct
            // child of the root like the others.
            ConfirmButton = new LogicButton(CouponDialogPanel, "/CouponDialogPanel/ConfirmButtonGroup/ConfirmButton");
            LogicElementList.Add(ConfirmButton);
            CouponDialogPanel.Children.Add(ConfirmButton);

            ProcessingGroup = new LogicGameObject(CouponDialogPanel, "/CouponDialogPanel/ProcessingGroup");
            LogicElementList.Add(ProcessingGroup);
            CouponDialogPanel.Children.Add(ProcessingGroup);
        }

        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// Starts with an empty failure text and the confirm buttons shown. Cancel and the back
        /// input close the scene and run onFinished; both are refused while a claim is in flight.
        /// </summary>
        public void SetData(Func<ICouponClaimScene> createCouponClaimScene, Action<Action> closeScene, Action onFinished, IClientCouponRedeemer clientCouponRedeemer, IObservableVariable<bool> isClaiming, IUIContext uiContext)
        {
            mCreateCouponClaimScene = createCouponClaimScene;
            mCloseScene = closeScene;
            mOnFinished = onFinished;
            mClientCouponRedeemer = clientCouponRedeemer;
            mIsClaiming = isClaiming;
            mUiContext = uiContext;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // Resets the dialog: clears any old failure text, shows the confirm group, hides the
            // processing group and sets the shared flag to false.
            FailedText.Text = string.Empty;
            SetButtonsProcessing(false);

            mBindings.Click(ConfirmButton, OnConfirmButtonClicked);
            mBindings.Click(CancelButton, OnCancel);
            // The back-input entry calls OnCancel and is active only while no claim is in flight.
            // OnCancel checks the same flag itself, so CancelButton clicks are refused as well.
            mUserInputAction = uiContext.UserInputHistory.CreateEntry(OnCancel, () => !mIsClaiming.Value, "CouponDialog.Close");

            // Both tweens get 0f here, and no sounds are passed.
            mAnimations.BindBasicShowHideAnimation(IntroTween, 0f, OutroTween, 0f, this);

            mBindings.Initialize();
            mAnimations.Initialize();
        }

        private void OnCancel()
        {
            // Passes mOnFinished to closeScene as the action it receives.
            if (!mIsClaiming.Value)
                mCloseScene(mOnFinished);
        }

        private void OnConfirmButtonClicked()
        {
            // The assignment yields true, so this shows ProcessingGroup, hides ConfirmButtonGroup
            // and sets the claim flag before the request starts.
            SetButtonsProcessing(ProcessingGroup.Visible = true);

            // Input.Text is sent unchanged. A resolved promise reaches OnCouponClaimedSuccessfully
            // even when the response reports failure. A rejected promise sends its error message
            // down the same failure path.
            mClientCouponRedeemer.ClaimCoupon(Input.Text)
            .Then(OnCouponClaimedSuccessfully)
            .OnError(p => OnRedeemFailed(p.Error.Message));
        }

        private void OnCouponClaimedSuccessfully(IPromise<CouponRequestResponse> p)
        {
            var couponRequestResponse = p.Value;

            if (couponRequestResponse.Success)
            {
                // If the redeemer finds no package data for the returned name, this is only logged
                // and no claim scene is shown.
                CouponPackageData couponPackageData = mClientCouponRedeemer.LookupCouponPackageData(couponRequestResponse.PackageName);
                if (couponPackageData == null)
                {
                    Logger.Error("CouponDialogPanelLogic.OnConfirmButtonClicked(): No CouponPackageData found for Package: {0}. Skipping ClaimScene.", couponRequestResponse.PackageName);
                }
                else
                {
                    // ShowCouponRewards is handed to closeScene as its callback rather than called
                    // here, so it runs only when closeScene invokes it.
                    mCloseScene(() => ShowCouponRewards(couponPackageData, couponRequestResponse));
                }
            }
            else
            {
                // A resolved response with Success false carries the server return code in
                // Message, which is mapped the same way as promise errors.
                OnRedeemFailed(couponRequestResponse.Message);
            }
        }

        private void ShowCouponRewards(CouponPackageData couponPackageData, CouponRequestResponse couponRequestResponse)
        {
            // A fresh scene comes from the factory each time. It gets a deferred call that claims
            // rewards with the original response, plus the package data, mOnFinished and the UI
            // context. DisposeOnHide is called before Show.
            ICouponClaimScene couponClaimScene = mCreateCouponClaimScene();
            couponClaimScene.SetData(() => mClientCouponRedeemer.ClaimCouponRewards(couponRequestResponse), couponPackageData, mOnFinished, mUiContext);
            couponClaimScene.DisposeOnHide();
            couponClaimScene.Show();
        }

        private void OnRedeemFailed(string message)
        {
            // Brings back the confirm group, hides the processing group and clears the flag, so
            // cancel and back work again.
            SetButtonsProcessing(false);
            FailedText.Text = MapMessageToLocaMessage(message);
        }

        /// Maps a return code from the server (e.g. "AccountLimitReached") to a localized message for the user.
        private static string MapMessageToLocaMessage(string message)
        {
            // Example: "Expired" returns the translated Coupon_ReturnCode_Expired text. An
            // unlisted code, such as a promise error message, throws KeyNotFoundException, is
            // logged as a warning and gets the fallback text.
            try
            {
                return sErrorMessageMap[message];
            }
            catch (KeyNotFoundException)
            {
                Logger.Warning("CouponDialogPanelLogic.MapMessageToLocaMessage(): Key was not found: {0}. Providing Fallback.", message);
                return LocalizationManager.Instance.TranslateText("Coupon_ReturnCode_Fallback");
            }
        }

        /// <summary>
        /// Toggles the two groups in opposite directions and copies the state into the shared claim
        /// flag that OnCancel and the back-input entry read.
        /// </summary>
        private void SetButtonsProcessing(bool processing)
        {
            ProcessingGroup.Visible = processing;
            ConfirmButtonGroup.Visible = !processing;
            mIsClaiming.Value = processing;
        }

        public override void Dispose()
        {
            // Dispose may run before SetData, so each member SetData creates is null-checked;
            // mBindings exists from construction. Clearing mUserInputAction makes a second Dispose
            // skip it.
            if (mUserInputAction != null)
            {
                mUserInputAction.Dispose();
                mUserInputAction = null;
            }

            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();

            base.Dispose();
        }
    }
}
