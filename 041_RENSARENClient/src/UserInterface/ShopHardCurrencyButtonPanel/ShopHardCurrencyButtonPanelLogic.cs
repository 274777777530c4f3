/*
 * Provides a panel with one button that opens the hard-currency shop, animated in and out by intro
 * and outro tweens. The constructor maps the button and both tweens to prefab paths. SetData then
 * sets the button's enabled state from the payment config and routes its click to the supplied
 * action. It also attaches a show/hide animation, and initializes bindings and animations after
 * everything is registered.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ShopHardCurrencyButtonPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ShopHardCurrencyButtonPanel
{
    public class ShopHardCurrencyButtonPanelLogic : AParsedUserInterfaceBase, IShopHardCurrencyButtonPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();
        private AnimationRepository mAnimations;

        public ILogicPanel ShopHardCurrencyButtonPanel { get; private set; }
        public ILogicButton Button { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }

        public ShopHardCurrencyButtonPanelLogic(AssetBundle source)
            : base(@"UserInterface/MetaUI/Panels/ShopHardCurrencyButtonPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            // The panel has no parent. The button and both tweens are registered as its direct
            // children and in LogicElementList.
            ShopHardCurrencyButtonPanel = new LogicPanel(null, @"/ShopHardCurrencyButtonPanel/ShopHardCurrencyButtonPanel");
            Panel = ShopHardCurrencyButtonPanel;

            Button = new LogicButton(ShopHardCurrencyButtonPanel, @"/ShopHardCurrencyButtonPanel/ButtonGroup/Button");
            LogicElementList.Add(Button);
            ShopHardCurrencyButtonPanel.Children.Add(Button);
            IntroTween = new LogicTweener(ShopHardCurrencyButtonPanel, @"/ShopHardCurrencyButtonPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            ShopHardCurrencyButtonPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(ShopHardCurrencyButtonPanel, @"/ShopHardCurrencyButtonPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            ShopHardCurrencyButtonPanel.Children.Add(OutroTween);
        }

        public override void Dispose()
        {
            // mAnimations is created only in SetData, so the null check covers a panel disposed
            // before SetData ran.
            if (mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();

            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(Action openHardCurrencyShop, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // Unlike the click binding, this uses BindOnce to drive the button's enabled state
            // from the ShowHcShop config value.
            mBindings.BindOnce(uiContext.PaymentModelConfig.ShowHcShop, Button.Enabled());
            mBindings.Click(Button, openHardCurrencyShop);

            // IntroTween plays as this panel shows and OutroTween as it hides.
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);

            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
