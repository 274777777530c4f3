/*
 * Builds the trophy panel's UI logic and scripts its show and hide animations. The constructor
 * creates one panel and eleven child elements (ten tweeners and one button), each found by a path
 * under "/TrophyPanel". Each child is added both to LogicElementList and to the panel's Children.
 * SetData must run before the panel does anything: it binds the button, declares both animation
 * sequences, then initializes them. Dispose releases the animations if SetData created them, then
 * the bindings, then the base.
 */
using System.Collections.Generic;
using Dalvevio.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TrophyPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using UnityEngine;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Audio;

namespace RENSAREN.Client.UserInterface.TrophyPanel
{
    public class TrophyPanelLogic : AParsedUserInterfaceBase, ITrophyPanel
    {
        /// <summary>
        /// Stays null until SetData runs, which is why Dispose checks it before disposing.
        /// </summary>
        private AnimationRepository mAnimations;

        /// <summary>
        /// Created with the object rather than in SetData, so Dispose can release it even when
        /// SetData was never called.
        /// </summary>
        private readonly BindingRepository mBindings =
            new BindingRepository();

        public ILogicPanel TrophyPanel { get; private set; }

        public ILogicTweener IntroRenderTextureAlphaTween { get; private set; }

        public ILogicTweener IntroButtonAlphaTween { get; private set; }

        public ILogicButton Button { get; private set; }

        public ILogicTweener OutroTitleAlphaTween { get; private set; }

        public ILogicTweener IntroTitleAlphaTween { get; private set; }

        public ILogicTweener IntroTitlePositionTween { get; private set; }

        public ILogicTweener IntroTitleWidthTween { get; private set; }

        public ILogicTweener IntroTextAlphaTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        public ILogicTweener IntroRayGroupAlphaTween { get; private set; }

        public ILogicTweener IntroRayGroupScaleTween { get; private set; }

        public TrophyPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/TrophyPanel", source)
        {
            // Runs in the constructor so every element already exists when SetData binds and
            // animates them.
            this.CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // A new list replaces any earlier contents; each element below is then registered here
            // and under the panel.
            this.LogicElementList = new List<ILogicElement>();
            this.TrophyPanel = new LogicPanel(null, "/TrophyPanel/TrophyPanel");
            // The inherited Panel points to the same element as TrophyPanel, so both names act on
            // one panel.
            this.Panel = this.TrophyPanel;

            this.IntroRenderTextureAlphaTween = new LogicTweener(this.TrophyPanel, "/TrophyPanel/IntroRenderTextureAlphaTween");
            this.LogicElementList.Add(this.IntroRenderTextureAlphaTween);
            this.TrophyPanel.Children.Add(this.IntroRenderTextureAlphaTween);

            this.IntroButtonAlphaTween = new LogicTweener(this.TrophyPanel, "/TrophyPanel/IntroButtonAlphaTween");
            this.LogicElementList.Add(this.IntroButtonAlphaTween);
            this.TrophyPanel.Children.Add(this.IntroButtonAlphaTween);

            // The button sits one level deeper, under ButtonGroup, unlike the panel-level
            // tweeners.
            this.Button = new LogicButton(this.TrophyPanel, "/TrophyPanel/ButtonGroup/Button");
            this.LogicElementList.Add(this.Button);
            this.TrophyPanel.Children.Add(this.Button);

            this.OutroTitleAlphaTween = new LogicTweener(this.TrophyPanel, "/TrophyPanel/OutroTitleAlphaTween");
            this.LogicElementList.Add(this.OutroTitleAlphaTween);
            this.TrophyPanel.Children.Add(this.OutroTitleAlphaTween);

            // The three intro title tweeners live under TitleGroup, while OutroTitleAlphaTween
            // sits directly under the panel.
            this.IntroTitleAlphaTween = new LogicTweener(this.TrophyPanel, "/TrophyPanel/TitleGroup/IntroTitleAlphaTween");
            this.LogicElementList.Add(this.IntroTitleAlphaTween);
            this.TrophyPanel.Children.Add(this.IntroTitleAlphaTween);

            this.IntroTitlePositionTween = new LogicTweener(this.TrophyPanel, "/TrophyPanel/TitleGroup/IntroTitlePositionTween");
            this.LogicElementList.Add(this.IntroTitlePositionTween);
            this.TrophyPanel.Children.Add(this.IntroTitlePositionTween);

            this.IntroTitleWidthTween = new LogicTweener(this.TrophyPanel, "/TrophyPanel/TitleGroup/IntroTitleWidthTween");
            this.LogicElementList.Add(this.IntroTitleWidthTween);
            this.TrophyPanel.Children.Add(this.IntroTitleWidthTween);

            this.IntroTextAlphaTween = new LogicTweener(this.TrophyPanel, "/TrophyPanel/IntroTextAlphaTween");
            this.LogicElementList.Add(this.IntroTextAlphaTween);
            this.TrophyPanel.Children.Add(this.IntroTextAlphaTween);

            this.OutroTween = new LogicTweener(this.TrophyPanel, "/TrophyPanel/OutroTween");
            this.LogicElementList.Add(this.OutroTween);
            this.TrophyPanel.Children.Add(this.OutroTween);

            this.IntroRayGroupAlphaTween = new LogicTweener(this.TrophyPanel, "/TrophyPanel/IntroRayGroupAlphaTween");
            this.LogicElementList.Add(this.IntroRayGroupAlphaTween);
            this.TrophyPanel.Children.Add(this.IntroRayGroupAlphaTween);

            this.IntroRayGroupScaleTween = new LogicTweener(this.TrophyPanel, "/TrophyPanel/IntroRayGroupScaleTween");
            this.LogicElementList.Add(this.IntroRayGroupScaleTween);
            this.TrophyPanel.Children.Add(this.IntroRayGroupScaleTween);
        }

        /// <summary>
        /// No extra setup is needed here, because all elements are built in CreateLogicInstances.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

        public void SetData(TrophyData data, ITriggerableElement triggerableElement, IUIContext uiContext)
        {
            // The animations are driven by the context's update dispatcher, so the context is only
            // needed here and not in the constructor.
            this.mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // The click handler captures data and triggerableElement, so a click fires this call's
            // TriggerCallback.
            this.mBindings.Click(this.Button, () => triggerableElement.Fire(data.TriggerCallback));


            // The show sequence disables the button first, so a click cannot fire mid-intro. After
            // a 0.15 wait the commentator line plays, then the render texture fades in while the
            // ray alpha and scale start after 0.35. After 0.5 the title moves, then widens and
            // fades in together, and holds for 2. The rays then play backward while the outro
            // title fades. After 1 the button is re-enabled, the button and text fade in, and
            // ShowFinished ends the sequence.
            this.mAnimations.OnShow(this).Do(() => this.Button.IsEnabled = false).Wait(0.15f).Do(() => MetaCommentatorFactory.Instance.Speak("Sound/Commentator/Commentator_Tutorial_FinalWon_0000")).Parallel(
                c => c.Tween(this.IntroRenderTextureAlphaTween),
                c => c.Wait(0.35f).Tween(this.IntroRayGroupAlphaTween),
                c => c.Wait(0.35f).Tween(this.IntroRayGroupScaleTween)
                )
                .Wait(0.5f)
                .Tween(this.IntroTitlePositionTween)
                .Parallel(
                c => c.Tween(this.IntroTitleWidthTween),
                c => c.Tween(this.IntroTitleAlphaTween)
                )
                .Wait(2f)
                .Parallel(
                c => c.Tween(this.IntroRayGroupAlphaTween, AnimationDirection.Backward),
                c => c.Tween(this.IntroRayGroupScaleTween, AnimationDirection.Backward),
                c => c.Tween(this.OutroTitleAlphaTween)
                )
                .Wait(1f)
                .Do(() => this.Button.IsEnabled = true)
                .Parallel(
                c => c.Tween(this.IntroButtonAlphaTween),
                c => c.Tween(this.IntroTextAlphaTween)
                )
                .Do(this.ShowFinished);


            // Hiding waits 0.15, plays OutroTween, then calls HideFinished.
            this.mAnimations.OnHide(this).Wait(0.15f).Tween(this.OutroTween).Do(this.HideFinished);
            // Both initializations come after the click binding and both sequences are declared.
            this.mBindings.Initialize();
            this.mAnimations.Initialize();
        }

        public override void Dispose()
        {
            if (this.mAnimations != null)
                this.mAnimations.Dispose();
            this.mBindings.Dispose();
            // The base is disposed last, after this class's own resources.
            base.Dispose();
        }
    }
}
