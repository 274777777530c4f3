/*
 * Drives the hard currency balance panel loaded from an asset bundle and connects it to a balance
 * view model. The constructor wraps each node of the panel hierarchy in a logic element. A caller
 * then picks one setup. SetData makes the panel interactive, with a shop button, a depth switch
 * and an animated gain display. SetLevelUpData disables the button and ties hiding to a level-up
 * title panel. Both setups share the balance text bindings, then initialize bindings before
 * animations, and Dispose releases animations, bindings and the base in that order.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.HardCurrencyPanel;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.HardCurrencyPanel
{
    public class HardCurrencyPanelLogic : AParsedUserInterfaceBase, IHardCurrencyPanel
    {
        public ILogicPanel HardCurrencyPanel { get; private set; }
        public ILogicButton HardCurrencyButton { get; private set; }
        public ILogicLabel HardCurrency { get; private set; }
        public ILogicTweener IconScaleTween { get; private set; }
        public ILogicTweener OutroGainScaleTween { get; private set; }
        public ILogicGameObject GainScaleGroup { get; private set; }
        public ILogicLabel Gain { get; private set; }
        public ILogicTweener OutroGainAlphaTween { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();
        private AnimationRepository mAnimations;

        /// <summary>
        /// Elements are created in the constructor, so every property is already set before SetData
        /// or SetLevelUpData runs.
        /// </summary>
        public HardCurrencyPanelLogic(UnityEngine.AssetBundle source) : base("UserInterface/MetaUI/Panels/HardCurrencyPanel", source) { CreateLogicInstances(); }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            // The root panel has no parent and is also stored in Panel. Each child below is added
            // both to LogicElementList and to the panel's Children.
            HardCurrencyPanel = new LogicPanel(null, "/HardCurrencyPanel/HardCurrencyPanel");
            Panel = HardCurrencyPanel;
            HardCurrencyButton = new LogicButton(HardCurrencyPanel, "/HardCurrencyPanel/ScaleGroup/HardCurrencyButton"); LogicElementList.Add(HardCurrencyButton); HardCurrencyPanel.Children.Add(HardCurrencyButton);
            HardCurrency = new LogicLabel(HardCurrencyPanel, "/HardCurrencyPanel/ScaleGroup/DisplayGroup/HardCurrency"); LogicElementList.Add(HardCurrency); HardCurrencyPanel.Children.Add(HardCurrency);
            IconScaleTween = new LogicTweener(HardCurrencyPanel, "/HardCurrencyPanel/ScaleGroup/IconScaleTween"); LogicElementList.Add(IconScaleTween); HardCurrencyPanel.Children.Add(IconScaleTween);
            OutroGainScaleTween = new LogicTweener(HardCurrencyPanel, "/HardCurrencyPanel/GainGroup/OutroGainScaleTween"); LogicElementList.Add(OutroGainScaleTween); HardCurrencyPanel.Children.Add(OutroGainScaleTween);
            GainScaleGroup = new LogicGameObject(HardCurrencyPanel, "/HardCurrencyPanel/GainGroup/GainScaleGroup"); LogicElementList.Add(GainScaleGroup); HardCurrencyPanel.Children.Add(GainScaleGroup);
            Gain = new LogicLabel(HardCurrencyPanel, "/HardCurrencyPanel/GainGroup/GainScaleGroup/Gain"); LogicElementList.Add(Gain); HardCurrencyPanel.Children.Add(Gain);
            OutroGainAlphaTween = new LogicTweener(HardCurrencyPanel, "/HardCurrencyPanel/GainGroup/GainScaleGroup/OutroGainAlphaTween"); LogicElementList.Add(OutroGainAlphaTween); HardCurrencyPanel.Children.Add(OutroGainAlphaTween);
        }

        public override void Dispose()
        {
            // mAnimations exists only after SetData or SetLevelUpData, hence the null-conditional.
            // A panel disposed before either call skips it.
            mAnimations?.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(System.Action openHardCurrencyShop, IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mBindings.Click(HardCurrencyButton, openHardCurrencyShop);
            // The depth is captured before binding so a false flag can restore it. With an
            // original depth of 10, true gives 950 and false gives 10 again.
            var originalDepth = Panel.Depth;
            mBindings.Bind<bool, int>(hardCurrencyBalanceViewModel.DisplayHardcurrencyInFront, Element.Depth(Panel), inFront => inFront ? 950 : originalDepth);
            // This passes the balance, the label and tweens for the icon and gain group, a sound
            // path and the view model's move-to-front and move-to-back members to one gain
            // animation binding that shares mAnimations.
            mBindings.BindNumberGainAnimation(HardCurrencyPanel, hardCurrencyBalanceViewModel.HardCurrencyBalance, Number.ToString, HardCurrency, IconScaleTween, Gain, GainScaleGroup, OutroGainScaleTween, OutroGainAlphaTween, "Sound/UI/Shilling_Gained_0001", mAnimations, hardCurrencyBalanceViewModel.MoveToFront, hardCurrencyBalanceViewModel.MoveToBack);
            GeneralBindings(hardCurrencyBalanceViewModel);
            // Bindings are registered first and only take effect once Initialize runs, followed by
            // the animations.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public void SetLevelUpData(IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel, ILevelUpTitlePanel panel, IUpdateDispatcher updateDispatcher)
        {
            mAnimations = new AnimationRepository(updateDispatcher);
            // No click binding is made in this setup, so the button is also disabled.
            HardCurrencyButton.IsEnabled = false;
            GeneralBindings(hardCurrencyBalanceViewModel);
            // On hiding, this panel waits until the given level-up panel is hidden and then calls
            // HideFinished.
            mAnimations.OnHide(this).WaitForHidden(panel).Do(HideFinished);
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        private void GeneralBindings(IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel)
        {
            // BindOnce writes the current Value right away, and the following Bind keeps the text
            // in step with later balance changes. Both format with Number.ToString.
            mBindings.BindOnce<int, string>(hardCurrencyBalanceViewModel.HardCurrencyBalance.Value, Element.Text(HardCurrency), Number.ToString);
            mBindings.Bind<int, string>(hardCurrencyBalanceViewModel.HardCurrencyBalance, Element.Text(HardCurrency), Number.ToString);
        }
    }
}
