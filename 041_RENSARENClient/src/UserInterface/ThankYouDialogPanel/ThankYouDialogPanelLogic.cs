using System;
using System.Collections.Generic;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ThankYouDialogPanel;
using RENSAREN.Client.UserInterface.Animations;
using UnityEngine;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;

namespace RENSAREN.Client.UserInterface.ThankYouDialogPanel
{
    /// <summary>
    /// Thank-you dialog shown after a purchase; plays a purchase sound, a closing sound, and the
    /// intro animations for rays and text.
    /// </summary>
    public class ThankYouDialogPanelLogic : AParsedUserInterfaceBase, IThankYouDialogPanel
    {
        #region fields
        readonly BindingRepository mBindings = new BindingRepository();
        AnimationRepository mAnimations;
        Action mCloseCallback;
        #endregion

        #region logicMembers
        public ILogicPanel ThankYouDialogPanel { get; private set; }
        public ILogicTweener IntroBackgroundPositionTween { get; private set; }
        public ILogicTweener IntroBackgroundWidthTween { get; private set; }
        public ILogicImageButton Button { get; private set; }
        public ILogicLabel Text { get; private set; }
        public ILogicTweener IntroTextAlphaTween { get; private set; }
        public ILogicTweener IntroRayGroupAlphaTween { get; private set; }
        public ILogicTweener IntroRayGroupScaleTween { get; private set; }
        #endregion

        #region ctor
        public ThankYouDialogPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ThankYouDialogPanel", source)
        {
            CreateLogicInstances();
        }
        /// <summary>
        /// Each element is added both to LogicElementList and to the panel's children, so a new
        /// element needs both calls to be handled like the others.
        /// </summary>
        void CreateLogicInstances()
        {   
            LogicElementList = new List<ILogicElement>( );
            
            this.ThankYouDialogPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/ThankYouDialogPanel/ThankYouDialogPanel");
            // Panel must be set before the children below are created, since each child takes
            // ThankYouDialogPanel as its parent.
            this.Panel = ThankYouDialogPanel;

            IntroBackgroundPositionTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ThankYouDialogPanel, "/ThankYouDialogPanel/BackgroundGroup/IntroBackgroundPositionTween");
            this.LogicElementList.Add(IntroBackgroundPositionTween);
            ThankYouDialogPanel.Children.Add(IntroBackgroundPositionTween);
            IntroBackgroundWidthTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ThankYouDialogPanel, "/ThankYouDialogPanel/BackgroundGroup/IntroBackgroundWidthTween");
            this.LogicElementList.Add(IntroBackgroundWidthTween);
            ThankYouDialogPanel.Children.Add(IntroBackgroundWidthTween);
            Button = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicImageButton(this.ThankYouDialogPanel, "/ThankYouDialogPanel/Button");
            this.LogicElementList.Add(Button);
            ThankYouDialogPanel.Children.Add(Button);
            Text = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(this.ThankYouDialogPanel, "/ThankYouDialogPanel/Text");
            this.LogicElementList.Add(Text);
            ThankYouDialogPanel.Children.Add(Text);
            IntroTextAlphaTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ThankYouDialogPanel, "/ThankYouDialogPanel/IntroTextAlphaTween");
            this.LogicElementList.Add(IntroTextAlphaTween);
            ThankYouDialogPanel.Children.Add(IntroTextAlphaTween);
            IntroRayGroupAlphaTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ThankYouDialogPanel, "/ThankYouDialogPanel/IntroRayGroupAlphaTween");
            this.LogicElementList.Add(IntroRayGroupAlphaTween);
            ThankYouDialogPanel.Children.Add(IntroRayGroupAlphaTween);
            IntroRayGroupScaleTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ThankYouDialogPanel, "/ThankYouDialogPanel/IntroRayGroupScaleTween");
            this.LogicElementList.Add(IntroRayGroupScaleTween);
            ThankYouDialogPanel.Children.Add(IntroRayGroupScaleTween);
        }
        /// <summary>
        /// The close callback is removed first so it cannot fire while the animations and bindings
        /// are being torn down.
        /// </summary>
        public override void Dispose()
        {
            OnHidden -= mCloseCallback;

            // mAnimations is only created in InitializeLogicClass, so it can still be null here.
            if (mAnimations != null)
                mAnimations.Dispose();

            // Base disposal runs last, after this class has released its own resources.
            mBindings.Dispose();

            base.Dispose();
        }
        #endregion

        #region logicMethods
        protected override void InitializeLogicClass()
        {
        #region InjectedCode

            // Two mixers are used: the purchase sound goes through the ducking mixer and the
            // closing sound through the plain SFX mixer.
            var mixer = Dalvevio.Unity.AudioController.AudioMixerProvider.Instance.GetAudioMixerInstance(Dalvevio.Unity.AudioController.AudioMixerType.SfxMixer);
            var mixerDucker = Dalvevio.Unity.AudioController.AudioMixerProvider.Instance.GetAudioMixerInstance(Dalvevio.Unity.AudioController.AudioMixerType.DuckingSfx);
            // Fires only when the text is non-empty, not the missing-key message, and the dialog
            // is not visible, so an untranslated or empty text plays no purchase sound.
            AddPropertyWatcher(o => o.Text.Text, c => !String.IsNullOrEmpty(c) && !Text.Text.Equals(uiKeyNotFoundMsgString))
                .AddPropertyWatcher(o=>o.IsVisible).AddFilter(a=>!a)
                .OnChange(() =>
                {
                    SoundManager.PlaySound("Sound/UI/Item_purchased_0001", mixerDucker);
                });
            // Plays the closing sound when the label's string changes as tracked by this binding.
            var changeBinding = new BindingForLabelStringChange(this.Text, "_500x_0");
            changeBinding.OnChange(() =>
            {
                SoundManager.PlaySound("Sound/UI/Hide_Dialogue_0000", mixer);
            });
            // Registering ties the binding's lifetime to the panel's binding handling.
            RegisterBinding(changeBinding);             
            mAnimations = new AnimationRepository();
            {
                // Each registration lists all three intro tweeners as participants and runs one of
                // them.
                mAnimations.Register(IntroRayGroupAlphaTween,IntroRayGroupScaleTween,IntroTextAlphaTween, c =>c.Tween(this.IntroRayGroupAlphaTween));
                mAnimations.Register(IntroRayGroupAlphaTween, IntroRayGroupScaleTween,IntroTextAlphaTween, c => c.Tween(this.IntroRayGroupScaleTween));
                mAnimations.Register(IntroRayGroupAlphaTween, IntroRayGroupScaleTween,IntroTextAlphaTween, c => c.Tween(this.IntroTextAlphaTween));
                // The last three entries repeat the first three played Backward, reversing the
                // rays and text for the exit.
                mAnimations.Register(IntroRayGroupAlphaTween, IntroRayGroupScaleTween,IntroTextAlphaTween, c => c.Tween(this.IntroRayGroupAlphaTween, AnimationDirection.Backward));
                mAnimations.Register(IntroRayGroupAlphaTween, IntroRayGroupScaleTween,IntroTextAlphaTween, c => c.Tween(this.IntroRayGroupScaleTween, AnimationDirection.Backward));
                mAnimations.Register(IntroRayGroupAlphaTween, IntroRayGroupScaleTween,IntroTextAlphaTween, c => c.Tween(this.IntroTextAlphaTween, AnimationDirection.Backward));
            }
            
        #endregion  
        }
        #endregion

        #region events
        #endregion
    }
}
