/*
 * Drives a single round purchase button that buys the selected shop content with soft currency,
 * hard currency, or hard currency at a dismissal discount. The constructor wraps the prefab's root
 * panel, anchor, intro tweener, button and icon as logic elements. One of the SetData methods then
 * builds the show animation, applies the currency's button skin, binds a handler to the selected
 * content, and finally initializes bindings and animations. Each content handler computes
 * visibility into a shared observable that both the panel binding and the show animation read. It
 * guards clicks by disabling the button until the purchase callback re-enables it.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ButtonRoundLtRPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ButtonRoundLtRPanel 
{
    public class ButtonRoundLtRPanelLogic : AParsedUserInterfaceBase, IButtonRoundLtRPanel
    {
        public ILogicPanel ButtonRoundLtRPanel { get; private set; }
        public ILogicGameObject HandleAnchor { get; private set; }
        public ILogicTweener ButtonIntro { get; private set; }
        public ILogicButton Button { get; private set; }
        public ILogicSprite Icon { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Holds the computed visibility: the content handlers write it through MultiBind, and both
        /// the panel visibility binding and the show animation read it, so showing the panel cannot
        /// reveal an ineligible button.
        /// </summary>
        private readonly IObservableVariable<bool> mIsVisible = new ObservableBool();

        private AnimationRepository mAnimations;
        private IUIContext mUiContext;
        
        
        /// <summary>
        /// Passes the prefab path and the optional asset bundle to the base class, then creates the
        /// logic instances at once so every public element property is set before any SetData call.
        /// </summary>
        public ButtonRoundLtRPanelLogic(AssetBundle source = null) : base(@"UserInterface/MetaUI/Panels/ButtonRoundLtRPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Creates all instances of the made logic.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            ButtonRoundLtRPanel = new LogicPanel(null, @"/ButtonRoundLtRPanel/ButtonRoundLtRPanel");
            // Exposes the root through the inherited Panel property; the root itself is not added
            // to LogicElementList, which ends up holding the four child elements.
            Panel = ButtonRoundLtRPanel;
            
            HandleAnchor = new LogicGameObject(ButtonRoundLtRPanel, @"/ButtonRoundLtRPanel/HandleAnchor");
            LogicElementList.Add(HandleAnchor); 
            ButtonRoundLtRPanel.Children.Add(HandleAnchor); 

            ButtonIntro = new LogicTweener(ButtonRoundLtRPanel, @"/ButtonRoundLtRPanel/ButtonIntro");
            LogicElementList.Add(ButtonIntro); 
            ButtonRoundLtRPanel.Children.Add(ButtonIntro); 
            // Button and Icon sit under HandleAnchor/ButtonGroup in the path, yet they are
            // registered as children of the root panel like the other elements.
            Button = new LogicButton(ButtonRoundLtRPanel, @"/ButtonRoundLtRPanel/HandleAnchor/ButtonGroup/Button");
            LogicElementList.Add(Button); 
            ButtonRoundLtRPanel.Children.Add(Button); 
            Icon = new LogicSprite(ButtonRoundLtRPanel, @"/ButtonRoundLtRPanel/HandleAnchor/ButtonGroup/Icon");
            LogicElementList.Add(Icon); 
            ButtonRoundLtRPanel.Children.Add(Icon); 
        }

        public override void Dispose()
        {
            // Releases animation subscriptions first, then bindings, before base disposal.
            mAnimations.Dispose();
            mBindings.Dispose();
            
            base.Dispose();
        }

        //------------------------------------------------
        // Called by base class
        //------------------------------------------------
        
        protected override void InitializeLogicClass()
        {
        }

        public void SetDataForSoftCurrency(IObservableValue<IContentViewModel> selectedContent, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            
            // On show, visibility is set from mIsVisible before ShowFinished runs, so content that
            // is owned, free or unqualified stays hidden after the show step.
            mAnimations.OnShow(this)
                .Do(() => Visible = mIsVisible.Value)
                .Do(ShowFinished);
            
            SetButtonSkin(uiContext.Config.SoftCurrencyButton);
            mBindings.BindHierarchical(selectedContent, OnSelectedContentChangedForSoftCurrency);
            
            // Both are initialized only after the skin bindings, the content binding and the show
            // step have all been registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public void SetDataForHardCurrency(IObservableValue<IContentViewModel> selectedContent, bool dismissalDiscount, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            
            mAnimations.OnShow(this)
                .Do(() => Visible = mIsVisible.Value)
                .Do(ShowFinished);
            
            SetButtonSkin(uiContext.Config.HardCurrencyButton);
            // The flag is read once here to pick the handler; it is not observed afterward.
            if (dismissalDiscount)
                mBindings.BindHierarchical(selectedContent, OnSelectedContentChangedForHardCurrencyDismissalDiscount);
            else
                mBindings.BindHierarchical(selectedContent, OnSelectedContentChangedForHardCurrency);
            
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// BindOnce applies the currency-specific icon and the normal, hover, pressed and disabled
        /// colours a single time.
        /// </summary>
        private void SetButtonSkin(UIButtonConfig buttonConfig)
        {
            mBindings.BindOnce(buttonConfig.Icon, Utilities.Sprite.Texture(Icon));
            mBindings.BindOnce(buttonConfig.Normal.ToUnity(), Button.NormalColor());
            mBindings.BindOnce(buttonConfig.Hover.ToUnity(), Button.HoverColor());
            mBindings.BindOnce(buttonConfig.Pressed.ToUnity(), Button.PressedColor());
            mBindings.BindOnce(buttonConfig.Disabled.ToUnity(), Button.DisabledColor());
        }

        /// <summary>
        /// Runs for the selected content with the bindings collection that BindHierarchical passes
        /// in. Example: content not owned, requirements met and SoftCurrencyPrice 50 makes the
        /// panel visible, while a price of 0 hides it; the button is enabled only while the item is
        /// affordable and requirements are fulfilled.
        /// </summary>
        private void OnSelectedContentChangedForSoftCurrency(IContentViewModel content, BindingRepository bindings)
        {
            // With no content or no shop data, no bindings are added and the panel is hidden
            // directly; mIsVisible is left unchanged.
            if (content != null && content.ShopData != null)
            {
                // The price is read inside the combiner and is not an input, so only changes to
                // ownership or requirements re-evaluate visibility.
                bindings.MultiBind(content.IsOwned, content.ShopData.RequirementsFullfilled, mIsVisible.SetValue(), (owned, fulfilled) => content.ShopData.SoftCurrencyPrice > 0 && !owned && fulfilled);
                bindings.Bind(mIsVisible, Utilities.Panel.Visible(this));
                bindings.MultiBind(content.ShopData.IsAffordableWithSoftCurrency, content.ShopData.RequirementsFullfilled, Button.Enabled(), Are.BothTrue);
                bindings.Click(Button, () =>
                {
                    // Disabling first blocks repeat clicks while the purchase runs; the purchase
                    // call receives the callback that re-enables the button.
                    DisableButton(Button);
                    content.BuyWithSoftCurrency(() => EnableButton(Button));
                });
            }
            else
                Visible = false;
        }
        
        /// <summary>
        /// Same flow as the soft-currency handler, but uses HardCurrencyPrice, hard-currency
        /// affordability and BuyWithHardCurrency.
        /// </summary>
        private void OnSelectedContentChangedForHardCurrency(IContentViewModel content, BindingRepository bindings)
        {
            if (content != null && content.ShopData != null)
            {
                bindings.MultiBind(content.IsOwned, content.ShopData.RequirementsFullfilled, mIsVisible.SetValue(), (owned, fulfilled) => content.ShopData.HardCurrencyPrice > 0 &&!owned && fulfilled);
                bindings.Bind(mIsVisible, Utilities.Panel.Visible(this));
                // Equivalent to the Are.BothTrue combiner used in the soft-currency handler.
                bindings.MultiBind(content.ShopData.IsAffordableWithHardCurrency, content.ShopData.RequirementsFullfilled, Button.Enabled(), (affordable, fulfilled) => (affordable && fulfilled));
                bindings.Click(Button, () =>
                {
                    DisableButton(Button);
                    content.BuyWithHardCurrency(() => EnableButton(Button));
                });
            }
            else
                Visible = false;
        }

        private void OnSelectedContentChangedForHardCurrencyDismissalDiscount(IContentViewModel content, BindingRepository bindings)
        {
            if (content != null && content.ShopData != null)
            {
                // Visibility still checks the regular HardCurrencyPrice; only the enabled state
                // and the purchase call use the dismissal-discount variants.
                bindings.MultiBind(content.IsOwned, content.ShopData.RequirementsFullfilled, mIsVisible.SetValue(), (owned, fulfilled) => content.ShopData.HardCurrencyPrice > 0 && !owned && fulfilled);
                // Unlike the other modes, the button also enables when the discounted price is
                // unaffordable but the hard-currency shop is shown, as long as requirements are
                // met. Visibility here is computed into mIsVisible and bound to the panel, so
                // it updates whenever ownership or requirements change.
                bindings.MultiBind(content.ShopData.IsAffordableWithHardCurrencyDismissalDiscount, content.ShopData.RequirementsFullfilled, Button.Enabled(), (affordable, fulfilled) => (affordable || mUiContext.PaymentModelConfig.ShowHcShop) && fulfilled);
                // ShowHcShop is read from mUiContext when the combiner runs, so mUiContext must be
                // set, as both SetData methods do, before content arrives.
                bindings.Bind(mIsVisible, Utilities.Panel.Visible(this));
                bindings.Click(Button, () =>
                {
                    DisableButton(Button);
                    content.BuyWithHardCurrencyDismissalDiscount(() => EnableButton(Button));
                });
            }
            else
                Visible = false;
        }

        /// <summary>
        /// Called from the click handlers, with EnableButton passed as the purchase completion
        /// callback.
        /// </summary>
        private void DisableButton(ILogicButton button)
        {
            button.IsEnabled = false;
        }

        private void EnableButton(ILogicButton button)
        {
            button.IsEnabled = true;
        }
    }
}
