/*
 * Builds the logic side of a rate-the-game dialog with a cancel and an OK button and two staged
 * tween pairs. The constructor maps prefab nodes to logic elements; SetData then creates the
 * animation repository from the given dispatcher, chains the intro and outro sequences, binds both
 * buttons and initialises bindings and animations in that order. Dispose releases the animations
 * if SetData created them, then the bindings and the base panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using RENSAREN.Client.Interfaces.UserInterface.RateTheGameDialogPanel;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Animations;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.UserInterface.RateTheGameDialogPanel
{
    public class RateTheGameDialogPanelLogic : AParsedUserInterfaceBase, IRateTheGameDialogPanel
    {
        /// <summary>
        /// Null until SetData runs, since it needs the caller's update dispatcher.
        /// </summary>
        private AnimationRepository mAnimations;
        public ILogicPanel RateTheGameDialogPanel { get; private set; }
        public ILogicButton CancelButton { get; private set; }
        public ILogicSprite CancelIcon { get; private set; }
        public ILogicButton OkButton { get; private set; }
        public ILogicSprite OkIcon { get; private set; }
        public ILogicTweener IntroBubbleTween { get; private set; }
        public ILogicTweener OutroBubbleTween { get; private set; }
        public ILogicTweener IntroCharacterTween { get; private set; }
        public ILogicTweener OutroCharacterTween { get; private set; }

        /// <summary>
        /// Created with the instance, so it exists for Dispose even if SetData is never called.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        public RateTheGameDialogPanelLogic(UnityEngine.AssetBundle source)
            : base("UserInterface/MetaUI/Panels/RateTheGameDialogPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each icon is wired as its own sprite next to its button, and all elements are direct
            // children of the root panel even where the path nests an icon under a button.
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            this.RateTheGameDialogPanel = new LogicPanel(null, "/RateTheGameDialogPanel/RateTheGameDialogPanel");
            Panel = this.RateTheGameDialogPanel;
            CancelButton = new LogicButton(this.RateTheGameDialogPanel, "/RateTheGameDialogPanel/BubbleGroup/ContentGroup/ButtonGroup/CancelScaleGroup/CancelButton");
            LogicElementList.Add(CancelButton);
            this.RateTheGameDialogPanel.Children.Add(CancelButton);
            CancelIcon = new LogicSprite(this.RateTheGameDialogPanel, "/RateTheGameDialogPanel/BubbleGroup/ContentGroup/ButtonGroup/CancelScaleGroup/CancelButton/CancelIcon");
            LogicElementList.Add(CancelIcon);
            this.RateTheGameDialogPanel.Children.Add(CancelIcon);
            OkButton = new LogicButton(this.RateTheGameDialogPanel, "/RateTheGameDialogPanel/BubbleGroup/ContentGroup/ButtonGroup/OkScaleGroup/OkButton");
            LogicElementList.Add(OkButton);
            this.RateTheGameDialogPanel.Children.Add(OkButton);
            OkIcon = new LogicSprite(this.RateTheGameDialogPanel, "/RateTheGameDialogPanel/BubbleGroup/ContentGroup/ButtonGroup/OkScaleGroup/OkButton/OkIcon");
            LogicElementList.Add(OkIcon);
            this.RateTheGameDialogPanel.Children.Add(OkIcon);
            IntroBubbleTween = new LogicTweener(this.RateTheGameDialogPanel, "/RateTheGameDialogPanel/IntroBubbleTween");
            LogicElementList.Add(IntroBubbleTween);
            this.RateTheGameDialogPanel.Children.Add(IntroBubbleTween);
            OutroBubbleTween = new LogicTweener(this.RateTheGameDialogPanel, "/RateTheGameDialogPanel/OutroBubbleTween");
            LogicElementList.Add(OutroBubbleTween);
            this.RateTheGameDialogPanel.Children.Add(OutroBubbleTween);
            IntroCharacterTween = new LogicTweener(this.RateTheGameDialogPanel, "/RateTheGameDialogPanel/IntroCharacterTween");
            LogicElementList.Add(IntroCharacterTween);
            this.RateTheGameDialogPanel.Children.Add(IntroCharacterTween);
            OutroCharacterTween = new LogicTweener(this.RateTheGameDialogPanel, "/RateTheGameDialogPanel/OutroCharacterTween");
            LogicElementList.Add(OutroCharacterTween);
            this.RateTheGameDialogPanel.Children.Add(OutroCharacterTween);
        }

        /// <summary>
        /// Left empty because setup waits for SetData, where the dispatcher and callbacks are
        /// supplied.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            // Intentionally left blank
        }

        public void SetData(
            IUpdateDispatcher updateDispatcher,
            Action onClose, 
            Action onRateCallback)
        {
            mAnimations = new AnimationRepository(updateDispatcher);

            // The show and hide sequences are chained before Initialize is called on either
            // repository.
            BindAnimations();
            // Cancel only runs onClose.
            mBindings.Click(CancelButton, onClose);
            // Delegate addition makes OK invoke onClose first and then onRateCallback; if onClose
            // is null the sum is just onRateCallback, and if both are null the sum is null.
            mBindings.Click(OkButton, onClose + onRateCallback);

            mBindings.Initialize();
            mAnimations.Initialize();
        }

        private void BindAnimations()
        {
            // Show plays the character tween, waits 0.25, then plays the bubble tween and finally
            // calls ShowFinished.
            mAnimations.OnShow(this).Tween(IntroCharacterTween).Wait(0.25f).Tween(IntroBubbleTween).Do(ShowFinished);
            // Hide mirrors show in reverse, so the bubble leaves before the character, ending in
            // HideFinished.
            mAnimations.OnHide(this).Tween(OutroBubbleTween).Wait(0.25f).Tween(OutroCharacterTween).Do(HideFinished);
        }

        public override void Dispose()
        {
            // The guard covers Dispose without a prior SetData; the bindings exist from
            // construction and are always disposed, and base.Dispose runs last.
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
