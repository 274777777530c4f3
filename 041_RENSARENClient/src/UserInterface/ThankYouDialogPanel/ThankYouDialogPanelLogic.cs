/*
 * Wires a thank-you dialog panel to its scene elements, its data and its animations. The
 * constructor wraps each element under the panel's path in a logic object and adds each one to
 * LogicElementList and to the root panel's Children. SetData binds the label text and the button
 * click to the content, and binds the button's enabled state to IsShowHideAnimating. It also
 * builds the show and hide animation chains on the given update dispatcher. Dispose removes the
 * close callback from OnHidden and frees the animations, the bindings and the base resources, and
 * it also works when SetData never ran.
 */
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
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.ThankYouDialogPanel
{
    public class ThankYouDialogPanelLogic : AParsedUserInterfaceBase, IThankYouDialogPanel
    {
        #region fields
        /// <summary>
        /// Created together with the object, unlike mAnimations, so Dispose can free it without a
        /// null check.
        /// </summary>
        readonly BindingRepository mBindings = new BindingRepository();
        AnimationRepository mAnimations;
        /// <summary>
        /// Holds the delegate that SetData added to OnHidden, so Dispose can remove that same one.
        /// </summary>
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
        /// <summary>
        /// Passes the panel path and the bundle to the base, then creates the element wrappers.
        /// </summary>
        public ThankYouDialogPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ThankYouDialogPanel", source)
        {
            CreateLogicInstances();
        }
        void CreateLogicInstances()
        {   
            // A new list that the elements below fill. The root panel itself is not added to it,
            // only its children.
            LogicElementList = new List<ILogicElement>( );
            
            // The root has a null parent and becomes the base Panel. Every element below names it
            // as parent, takes a path under it, and is added to both lists in the same order.
            this.ThankYouDialogPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/ThankYouDialogPanel/ThankYouDialogPanel");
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
        public override void Dispose()
        {
            // Unsubscribes first, so the close callback no longer runs for this dialog once it is
            // disposed.
            OnHidden -= mCloseCallback;

            // mAnimations is only created in SetData, so it can still be null here.
            if (mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();

            // The base is disposed last, after this class has released what it owns.
            base.Dispose();
        }
        #endregion

        #region logicMethods
        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// The text is the content's thank-you text, translated with the content's parameters. The
        /// purchase sound ducks the effects as the dialog shows, the closing sound plays plain on
        /// the interface channel as it hides; the rays and the text tween in together and
        /// play backward for the exit. A click on the button hides the dialog, and closeCallback
        /// runs once it is hidden.
        /// </summary>
        public void SetData(IContentViewModel content, Action closeCallback, IUpdateDispatcher updateDispatcher)
        {
            mCloseCallback = closeCallback;
            OnHidden += mCloseCallback;

            var mixer = new Dalvevio.Unity.AudioController.AudioMixer(Dalvevio.Unity.AudioController.AudioChannel.ChannelType.UserInterface);
            // Uses the same interface channel as mixer, plus a ducker on the effects channel built
            // from three fixed values. Only the show sound uses it.
            var mixerDucker = new Dalvevio.Unity.AudioController.AudioMixer(Dalvevio.Unity.AudioController.AudioChannel.ChannelType.UserInterface) { ChannelDucker = new Dalvevio.Unity.AudioController.AudioChannelDucker(Dalvevio.Unity.AudioController.AudioChannel.ChannelType.Effects, 0.2f, 0.2f, 0.1f) };

            mBindings.BindOnce(content.ThankYouData.Text, Element.Text(Text), t => LocalizationManager.Instance.TranslateText(t, content.ThankYouDataParameter));
            // Hide is the whole click action; closing carries on through the hide chain below and
            // then through OnHidden.
            mBindings.Click(Button, Hide);
            // The button cannot be clicked while a show or hide animation runs.
            mBindings.Bind(IsShowHideAnimating, Element.Enabled(Button), (bool a) => !a);

            // Built here rather than in the constructor because it needs the dispatcher passed in,
            // which is why Dispose checks it for null.
            mAnimations = new AnimationRepository(updateDispatcher);
            // The show chain runs in this order: the ducked purchase sound, then the rays' alpha
            // and scale and the text alpha together, then ShowFinished.
            mAnimations.OnShow(this)
                .Do(() => SoundManager.PlaySound("Sound/UI/Item_purchased_0001", mixerDucker))
                .Parallel(
                    c => c.Tween(IntroRayGroupAlphaTween),
                    c => c.Tween(IntroRayGroupScaleTween),
                    c => c.Tween(IntroTextAlphaTween))
                .Do(ShowFinished);
            // Hide mirrors the show: after the closing sound, the same three tweens play backward,
            // and the chain ends in HideFinished.
            mAnimations.OnHide(this)
                .Do(() => SoundManager.PlaySound("Sound/UI/Hide_Dialogue_0000", mixer))
                .Parallel(
                    c => c.Tween(IntroRayGroupAlphaTween, AnimationDirection.Backward),
                    c => c.Tween(IntroRayGroupScaleTween, AnimationDirection.Backward),
                    c => c.Tween(IntroTextAlphaTween, AnimationDirection.Backward))
                .Do(HideFinished);

            // Both repositories are initialized only after every binding and chain is registered,
            // with the bindings before the animations.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
        #endregion

        #region events
        #endregion
    }
}
