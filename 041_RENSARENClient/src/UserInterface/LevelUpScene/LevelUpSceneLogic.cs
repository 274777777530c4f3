/*
 * Builds a level-up screen from eight panels, each attached to its own anchor on the logic root,
 * and runs the sequence that shows the panels, closes them and reports back to the view model. The
 * constructors only lay out anchors and panels. SetData must then be called once before the scene
 * is used: it creates the animation repository, gives each panel its data and wires the level-up
 * button. Three observable flags are shared with the title and level-up panels and carry the show,
 * hide and dispose steps between them. The first button click sets the hide and dispose flags, a
 * second click hides the scene, and a sequence waiting on all panels being hidden then calls the
 * view model's close and finished callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpScene;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpPanel;
using RENSAREN.Client.Interfaces.UserInterface.RewardPanel;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel;
using RENSAREN.Client.Interfaces.UserInterface.ChatBarPanel;
using RENSAREN.Client.Interfaces.UserInterface.ChallengesPanel;
using RENSAREN.Client.Interfaces.UserInterface.SettingsPanel;
using RENSAREN.Client.Interfaces.UserInterface.SoftCurrencyPanel;
using RENSAREN.Client.Interfaces.UserInterface.HardCurrencyPanel;
using RENSAREN.Client.UserInterface.LevelUpPanel;
using RENSAREN.Client.UserInterface.RewardPanel;
using RENSAREN.Client.UserInterface.LevelUpTitlePanel;
using RENSAREN.Client.UserInterface.ChatBarPanel;
using RENSAREN.Client.UserInterface.ChallengesPanel;
using RENSAREN.Client.UserInterface.SettingsPanel;
using RENSAREN.Client.UserInterface.SoftCurrencyPanel;
using RENSAREN.Client.UserInterface.HardCurrencyPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.LevelUpScene
{
    public class LevelUpSceneLogic : ABaseUserInterfaceScene, ILevelUpScene
    {
        /// <summary>
        /// Creates a default logic object for each of the eight panel slots, each constructed with
        /// null, and passes them to the full constructor, so layout and InitializeLogic run the
        /// same way as with injected panels.
        /// </summary>
        public LevelUpSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new LevelUpPanelLogic(null), new RewardPanelLogic(null), new LevelUpTitlePanelLogic(null), new ChatBarPanelLogic(null), new ChallengesPanelLogic(null), new SettingsPanelLogic(null), new SoftCurrencyPanelLogic(null), new HardCurrencyPanelLogic(null)) {}
        
        #region UI
        public IAnchorWrapper Anchor_Doors0 { get; private set; }
        public IAnchorWrapper Anchor_Reward1 { get; private set; }
        public IAnchorWrapper Anchor_Title2 { get; private set; }
        public IAnchorWrapper Anchor_ChatBar3 { get; private set; }
        public IAnchorWrapper Anchor_Challenges4 { get; private set; }
        public IAnchorWrapper Anchor_Settings5 { get; private set; }
        public IAnchorWrapper Anchor_SoftCurrency6 { get; private set; }
        public IAnchorWrapper Anchor_HardCurrency7 { get; private set; }
        public ILevelUpPanel LevelUpPanel { get; private set; }
        public IRewardPanel RewardPanel { get; private set; }
        public ILevelUpTitlePanel LevelUpTitlePanel { get; private set; }
        public IChatBarPanel ChatBarPanel { get; private set; }
        public IChallengesPanel ChallengesPanel { get; private set; }
        public ISettingsPanel SettingsPanel { get; private set; }
        public ISoftCurrencyPanel SoftCurrencyPanel { get; private set; }
        public IHardCurrencyPanel HardCurrencyPanel { get; private set; }
        /// <summary>
        /// Yields panels in the same slot order as Anchors. Because this is an iterator, each
        /// enumeration reads the current property values; SetData takes an array copy of the
        /// sequence when it builds the close sequence.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels { get { yield return LevelUpPanel; yield return RewardPanel; yield return LevelUpTitlePanel; yield return ChatBarPanel; yield return ChallengesPanel; yield return SettingsPanel; yield return SoftCurrencyPanel; yield return HardCurrencyPanel; }}
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_Doors0;
                yield return Anchor_Reward1;
                yield return Anchor_Title2;
                yield return Anchor_ChatBar3;
                yield return Anchor_Challenges4;
                yield return Anchor_Settings5;
                yield return Anchor_SoftCurrency6;
                yield return Anchor_HardCurrency7;
            }
        }
        #endregion

        /// <summary>
        /// Repeats one pattern for each slot: create the anchor, store the panel, attach it to that
        /// anchor, then set its z to 0 while keeping x and y. The z reset comes after the attach,
        /// so it acts on the position the panel has once attached.
        /// </summary>
        public LevelUpSceneLogic(ILogicRoot logicRoot, ILevelUpPanel leveluppanel, IRewardPanel rewardpanel, ILevelUpTitlePanel leveluptitlepanel, IChatBarPanel chatbarpanel, IChallengesPanel challengespanel, ISettingsPanel settingspanel, ISoftCurrencyPanel softcurrencypanel, IHardCurrencyPanel hardcurrencypanel) : base(logicRoot)
        {
            #region UI
            // The doors and title anchors use the same side and offset (Center, 0, -26), so the
            // level-up panel and the title panel sit at the same point.
            Anchor_Doors0 = logicRoot.CreateAnchor("Anchor_Doors0", UIAnchor.Side.Center, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, -26f), null, 0f);
            LevelUpPanel = leveluppanel;
            logicRoot.AttachPanelToAnchor(LevelUpPanel, Anchor_Doors0);
            LevelUpPanel.Position = new UnityEngine.Vector3(LevelUpPanel.Position.x, LevelUpPanel.Position.y, 0f);
            Anchor_Reward1 = logicRoot.CreateAnchor("Anchor_Reward1", UIAnchor.Side.Top, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, -104f), null, 0f);
            RewardPanel = rewardpanel;
            logicRoot.AttachPanelToAnchor(RewardPanel, Anchor_Reward1);
            RewardPanel.Position = new UnityEngine.Vector3(RewardPanel.Position.x, RewardPanel.Position.y, 0f);
            Anchor_Title2 = logicRoot.CreateAnchor("Anchor_Title2", UIAnchor.Side.Center, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, -26f), null, 0f);
            LevelUpTitlePanel = leveluptitlepanel;
            logicRoot.AttachPanelToAnchor(LevelUpTitlePanel, Anchor_Title2);
            LevelUpTitlePanel.Position = new UnityEngine.Vector3(LevelUpTitlePanel.Position.x, LevelUpTitlePanel.Position.y, 0f);
            // The five bottom anchors differ only in x offset: challenges -413, chat bar -94,
            // settings 0, hard currency 197 and soft currency 367.84.
            Anchor_ChatBar3 = logicRoot.CreateAnchor("Anchor_ChatBar3", UIAnchor.Side.Bottom, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(-94f, 0f), null, 0f);
            ChatBarPanel = chatbarpanel;
            logicRoot.AttachPanelToAnchor(ChatBarPanel, Anchor_ChatBar3);
            ChatBarPanel.Position = new UnityEngine.Vector3(ChatBarPanel.Position.x, ChatBarPanel.Position.y, 0f);
            Anchor_Challenges4 = logicRoot.CreateAnchor("Anchor_Challenges4", UIAnchor.Side.Bottom, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(-413f, 0f), null, 0f);
            ChallengesPanel = challengespanel;
            logicRoot.AttachPanelToAnchor(ChallengesPanel, Anchor_Challenges4);
            ChallengesPanel.Position = new UnityEngine.Vector3(ChallengesPanel.Position.x, ChallengesPanel.Position.y, 0f);
            Anchor_Settings5 = logicRoot.CreateAnchor("Anchor_Settings5", UIAnchor.Side.Bottom, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, 0f), null, 0f);
            SettingsPanel = settingspanel;
            logicRoot.AttachPanelToAnchor(SettingsPanel, Anchor_Settings5);
            SettingsPanel.Position = new UnityEngine.Vector3(SettingsPanel.Position.x, SettingsPanel.Position.y, 0f);
            Anchor_SoftCurrency6 = logicRoot.CreateAnchor("Anchor_SoftCurrency6", UIAnchor.Side.Bottom, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(367.84f, 0f), null, 0f);
            SoftCurrencyPanel = softcurrencypanel;
            logicRoot.AttachPanelToAnchor(SoftCurrencyPanel, Anchor_SoftCurrency6);
            SoftCurrencyPanel.Position = new UnityEngine.Vector3(SoftCurrencyPanel.Position.x, SoftCurrencyPanel.Position.y, 0f);
            Anchor_HardCurrency7 = logicRoot.CreateAnchor("Anchor_HardCurrency7", UIAnchor.Side.Bottom, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(197f, 0f), null, 0f);
            HardCurrencyPanel = hardcurrencypanel;
            logicRoot.AttachPanelToAnchor(HardCurrencyPanel, Anchor_HardCurrency7);
            HardCurrencyPanel.Position = new UnityEngine.Vector3(HardCurrencyPanel.Position.x, HardCurrencyPanel.Position.y, 0f);
            #endregion

            InitializeLogic();
        }

        /// <summary>
        /// Only this constructor sets mUIContext, and it does so after the chained constructor has
        /// finished the layout. SetData and Show both read mUIContext.PaymentModelConfig.
        /// </summary>
        public LevelUpSceneLogic(ILogicRoot logicRoot, IUIContext uiContext) : this(logicRoot)
        {
            mUIContext = uiContext;
        }

        /// <summary>
        /// Created with the instance; mAnimations is only created in SetData, which is why Dispose
        /// checks it for null.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        private AnimationRepository mAnimations;
        /// <summary>
        /// Stays false until the first button click; it is passed to the level-up panel's show
        /// setup, and OnButtonClick reads it to choose between setting the flags and hiding.
        /// </summary>
        private readonly IObservableVariable<bool> mDisposeScene = new ObservableBool(false);
        /// <summary>
        /// The same instance goes to both the title panel and the level-up panel, so one panel's
        /// show setup can signal the other.
        /// </summary>
        private readonly IObservableVariable<bool> mShowRewardTitle = new ObservableBool(false);
        /// <summary>
        /// Passed to the title panel's show setup and set true by the first button click.
        /// </summary>
        private readonly IObservableVariable<bool> mHideRewardTitle = new ObservableBool(false);
        private IUIContext mUIContext;

        private ILevelUpSceneViewModel mViewModel;
        
        /// <summary>
        /// mAnimations exists only after SetData has run, so it is disposed only if present;
        /// bindings come next and the base class last.
        /// </summary>
        public override void Dispose()
        {
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
        
        private void InitializeLogic()
        {
        }

        /// <summary>
        /// Needs mUIContext to be set, as it reads PaymentModelConfig. Each panel's data and
        /// animations are configured before bindings and animations are initialized at the end.
        /// </summary>
        public void SetData(ILevelUpSceneViewModel viewModel, IUpdateDispatcher updateDispatcher, IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel)
        {
            // Every call replaces the repository, and the update dispatcher it gets drives the
            // animations.
            mAnimations = new AnimationRepository(updateDispatcher);
            
            // The hard currency panel only gets data when ShowHcShop is true; Show uses the same
            // flag to set that panel's visibility.
            if (mUIContext.PaymentModelConfig.ShowHcShop)
                HardCurrencyPanel.SetLevelUpData(hardCurrencyBalanceViewModel, LevelUpTitlePanel, updateDispatcher);
            
            // The title panel is given to the currency, chat bar, settings and challenges panels.
            SoftCurrencyPanel.SetData(viewModel.AccountMetaDataViewModel.SoftCurrencyBalance, LevelUpTitlePanel, updateDispatcher);
            
            ChatBarPanel.SetLevelUpData(LevelUpTitlePanel, updateDispatcher);
            SettingsPanel.SetLevelUpData(LevelUpTitlePanel, updateDispatcher);
            ChallengesPanel.SetLevelUpData(LevelUpTitlePanel, updateDispatcher);
            
            mViewModel = viewModel;
            
            // Each panel's show setup runs before its hide and general setups. The title panel and
            // the level-up panel receive the shared flags here.
            LevelUpTitlePanel.SetupLevelUpAnimationShow(updateDispatcher, mShowRewardTitle, mHideRewardTitle);
            LevelUpTitlePanel.SetupLevelUpAnimationHide();
            LevelUpTitlePanel.SetupLevelUpAnimationGeneral();
            LevelUpPanel.SetData(viewModel);
            LevelUpPanel.SetupLevelUpAnimationShow(updateDispatcher, viewModel, mDisposeScene, mShowRewardTitle);
            LevelUpPanel.SetupLevelUpAnimationHide();
            LevelUpPanel.SetupLevelUpAnimationGeneral();
            // Without a reward the reward panel gets no data or animations, but it stays in Panels
            // and so is still among the panels the close sequence waits on.
            if (viewModel.HasReward())
            {
                RewardPanel.SetData(viewModel);
                RewardPanel.SetupLevelUpAnimationShow(updateDispatcher);
                RewardPanel.SetupLevelUpAnimationHide();
                RewardPanel.SetupLevelUpAnimationGeneral();
            }
            
            // Registers the click handler; it takes effect when mBindings.Initialize runs below.
            mBindings.Click(LevelUpPanel.Button, OnButtonClick);

            // The sequence waits until every panel in Panels is hidden, then calls OnCloseCallback
            // with this scene followed by FinishedAnimationCallback.
            mAnimations.TriggerImmediate().WaitForHidden(Panels.ToArray()).Do(() =>
            {
                viewModel.OnCloseCallback(this);
                viewModel.FinishedAnimationCallback();
            });
            
            // Runs after every binding and animation step has been registered, so none of them is
            // left out of initialization.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
        
        /// <summary>
        /// A two-stage click. With mDisposeScene false, the first click sets mHideRewardTitle and
        /// then mDisposeScene, so anything watching sees the hide request before the dispose flag.
        /// Once mDisposeScene is true, the next click calls Hide.
        /// </summary>
        private void OnButtonClick()
        {
            if (mDisposeScene.Value == true)
            {
                Hide();
            }
            else
            {
                mHideRewardTitle.Value = true;
                mDisposeScene.Value = true;
            }
        }
        
        /// <summary>
        /// base.Show runs first, and then the hard currency panel's visibility follows ShowHcShop,
        /// which keeps it hidden when SetData gave it no data.
        /// </summary>
        public override void Show()
        {
            base.Show();
            HardCurrencyPanel.Visible().Invoke(mUIContext.PaymentModelConfig.ShowHcShop);
        }
    }
}
