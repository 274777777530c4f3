/*
 * Displays the player's soft-currency balance with an animated gain readout and an icon scale
 * effect. The constructor maps the balance label, the gain group and the tweens to prefab paths.
 * Both SetData overloads create the animation repository and then run GeneralBindings.
 * GeneralBindings binds draw depth and the number-gain animation, then initializes both
 * repositories. The level-up overload also registers a hide chain that waits for the level-up
 * title panel before completing the hide.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel;
using RENSAREN.Client.Interfaces.UserInterface.SoftCurrencyPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.SoftCurrencyPanel
{
    public class SoftCurrencyPanelLogic : AParsedUserInterfaceBase, ISoftCurrencyPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();
        private AnimationRepository mAnimations;

        public ILogicPanel SoftCurrencyPanel { get; private set; }
        public ILogicLabel SoftCurrency { get; private set; }
        public ILogicTweener IconScaleTween { get; private set; }
        public ILogicTweener OutroGainScaleTween { get; private set; }
        public ILogicGameObject GainScaleGroup { get; private set; }
        public ILogicLabel Gain { get; private set; }
        public ILogicTweener OutroGainAlphaTween { get; private set; }

        public SoftCurrencyPanelLogic(AssetBundle source)
            : base(@"UserInterface/MetaUI/Panels/SoftCurrencyPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            // The panel has no parent. All six elements are added directly under it, even those
            // whose paths sit inside GainGroup or GainScaleGroup.
            SoftCurrencyPanel = new LogicPanel(null, @"/SoftCurrencyPanel/SoftCurrencyPanel");
            Panel = SoftCurrencyPanel;

            SoftCurrency = new LogicLabel(SoftCurrencyPanel, @"/SoftCurrencyPanel/DisplayGroup/SoftCurrency");
            LogicElementList.Add(SoftCurrency);
            SoftCurrencyPanel.Children.Add(SoftCurrency);
            IconScaleTween = new LogicTweener(SoftCurrencyPanel, @"/SoftCurrencyPanel/IconScaleTween");
            LogicElementList.Add(IconScaleTween);
            SoftCurrencyPanel.Children.Add(IconScaleTween);
            OutroGainScaleTween = new LogicTweener(SoftCurrencyPanel, @"/SoftCurrencyPanel/GainGroup/OutroGainScaleTween");
            LogicElementList.Add(OutroGainScaleTween);
            SoftCurrencyPanel.Children.Add(OutroGainScaleTween);
            GainScaleGroup = new LogicGameObject(SoftCurrencyPanel, @"/SoftCurrencyPanel/GainGroup/GainScaleGroup");
            LogicElementList.Add(GainScaleGroup);
            SoftCurrencyPanel.Children.Add(GainScaleGroup);
            Gain = new LogicLabel(SoftCurrencyPanel, @"/SoftCurrencyPanel/GainGroup/GainScaleGroup/Gain");
            LogicElementList.Add(Gain);
            SoftCurrencyPanel.Children.Add(Gain);
            OutroGainAlphaTween = new LogicTweener(SoftCurrencyPanel, @"/SoftCurrencyPanel/GainGroup/GainScaleGroup/OutroGainAlphaTween");
            LogicElementList.Add(OutroGainAlphaTween);
            SoftCurrencyPanel.Children.Add(OutroGainAlphaTween);
        }

        public override void Dispose()
        {
            // Remains null until one of the SetData overloads has run.
            if (mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        #region ISoftCurrencyPanel

        public void SetData(ISoftCurrencyBalanceViewModel softCurrencyBalance, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            GeneralBindings(softCurrencyBalance);
        }

        private void GeneralBindings(ISoftCurrencyBalanceViewModel softCurrencyBalance)
        {
            // The depth is captured before binding so that turning DisplayInFront off restores it.
            // With an original depth of 10, true gives 950 and false gives 10 again.
            var originalDepth = Panel.Depth;
            mBindings.Bind(softCurrencyBalance.DisplayInFront, Element.Depth(Panel), inFront => inFront ? 950 : originalDepth);

            // Passes the balance source and Number.ToString as its formatter, then the balance
            // label, icon tween, gain label and gain group. It also passes both gain outro tweens,
            // a sound asset path, the animation repository, and the view model's MoveToFront and
            // MoveToBack callbacks.
            mBindings.BindNumberGainAnimation(SoftCurrencyPanel, softCurrencyBalance.SoftCurrency, Number.ToString, SoftCurrency, IconScaleTween, Gain, GainScaleGroup,
                OutroGainScaleTween, OutroGainAlphaTween, "Sound/UI/Shilling_Gained_0001", mAnimations, softCurrencyBalance.MoveToFront, softCurrencyBalance.MoveToBack);

            // Initialization comes last, after every binding and animation has been registered,
            // including any hide chain added by the level-up overload.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public void SetData(ISoftCurrencyBalanceViewModel softCurrencyBalance, ILevelUpTitlePanel panel, IUpdateDispatcher updateDispatcher)
        {
            mAnimations = new AnimationRepository(updateDispatcher);

            // Registered before GeneralBindings, so the chain is already in place when
            // mAnimations.Initialize runs there. Once this panel is told to hide, HideFinished is
            // called only after the level-up title panel is hidden.
            mAnimations.OnHide(this)
                .WaitForHidden(panel)
                .Do(HideFinished);

            GeneralBindings(softCurrencyBalance);
        }

        #endregion
    }
}
