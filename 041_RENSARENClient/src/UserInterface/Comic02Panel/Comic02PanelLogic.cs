/*
 * Runs a five-step comic sequence: four comic images with one caption line, moved forward one step
 * at a time by outside calls to ShowCurrentStep. The constructor wraps each on-screen element,
 * found by its hierarchy path, in a logic object under the root panel. SetData then stores the
 * text keys, the trigger and the UI context that the steps read. Each ShowCurrentStep call
 * disposes the previous animation chain, builds a new one from the small step methods at the end
 * of the file, and initializes it. The last step, or the skip step 99, fires the stored trigger
 * with the stored callback id.
 */
#region Dalvevio Namespaces

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.Comic02Panel;
using RENSAREN.Client.UserInterface.Utilities;

#endregion

#region Unity Namespaces

using UnityEngine;
using RENSAREN.Client.UserInterface.Animations;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using System.Linq;
#endregion

namespace RENSAREN.Client.UserInterface.Comic02Panel
{
    /// <summary>
    /// Logic class of the "Comic02Panel" panel.
    /// </summary>
    public class Comic02PanelLogic : AParsedUserInterfaceBase, IComic02Panel
    {
        #region Fields and Properties

        #region Fields

        #region Constants

        /// <summary>
        /// Path of the textures
        /// </summary>
        private const string PATH = "GUI/Textures/Comics/";

        /// <summary>
        /// Each path is PATH joined with a file name, so TEXTURE_01 is
        /// "GUI/Textures/Comics/comic_02_01". LoadTexture01 to LoadTexture04b pass these paths to
        /// Image.Texture for the matching texture element.
        /// </summary>
        private const string TEXTURE_01 = PATH + "comic_02_01";
        private const string TEXTURE_02 = PATH + "comic_02_02";
        private const string TEXTURE_03 = PATH + "comic_02_03";
        private const string TEXTURE_04 = PATH + "comic_02_04";
        private const string TEXTURE_04B = PATH + "comic_02_04b";
        #endregion

        //Animations
        private AnimationRepository mAnimations;

        /// <summary>
        /// Localization keys read by position: key 0 goes to step 0, key 1 to step 1, and so on up
        /// to key 4. ElementAtOrDefault gives null for a missing index instead of throwing, but the
        /// sequence itself must not be null when a text step runs.
        /// </summary>
        private IEnumerable<string> mSpokenTexts;
        /// <summary>
        /// Fired by FireTriggerCallback, either after the step 5 fade-outs or directly for step 99.
        /// </summary>
        private ITriggerableElement mTriggerableElement;
        /// <summary>
        /// Only values above zero cause a fire. The value is passed to Fire as a ulong.
        /// </summary>
        private int mTriggerCallback;
        /// <summary>
        /// Must be set through SetData before the first ShowCurrentStep call, because that method
        /// reads UpdateDispatcher from it to build each AnimationRepository.
        /// </summary>
        private IUIContext mUiContext;

        /// <summary>
        /// Created once and kept for the life of the panel. DisposeBindings disposes it before
        /// every step, and ShowCurrentStep initializes it again after the new chain is built.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        #endregion

        #region Properties

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Main panel" 
        /// </summary>
        public ILogicPanel Comic02Panel{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "ClickToContinue" 
        /// </summary>
        public ILogicSprite ClickToContinue{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_01" 
        /// </summary>
        public ILogicSimpleTexture Comic_02_01 { get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_01_FadeInTween" 
        /// </summary>
        public ILogicTweener Comic_02_01_FadeInTween { get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_01_ScaleTween" 
        /// </summary>
        public ILogicTweener Comic_02_01_ScaleTween { get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_02" 
        /// </summary>
        public ILogicSimpleTexture Comic_02_02{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_02_ScaleTween" 
        /// </summary>
        public ILogicTweener Comic_02_02_ScaleTween{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_02_MoveTween" 
        /// </summary>
        public ILogicTweener Comic_02_02_MoveTween{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_03" 
        /// </summary>
        public ILogicSimpleTexture Comic_02_03{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_03_ScaleTween" 
        /// </summary>
        public ILogicTweener Comic_02_03_ScaleTween{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_03_FadeInTween" 
        /// </summary>
        public ILogicTweener Comic_02_03_FadeInTween{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_04" 
        /// </summary>
        public ILogicSimpleTexture Comic_02_04{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_04_ScaleTween" 
        /// </summary>
        public ILogicTweener Comic_02_04_ScaleTween{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_04_FadeOutTween" 
        /// </summary>
        public ILogicTweener Comic_02_04_FadeOutTween{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_04b" 
        /// </summary>
        public ILogicSimpleTexture Comic_02_04b{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_04b_ScaleTween" 
        /// </summary>
        public ILogicTweener Comic_02_04b_ScaleTween{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Comic_02_04b_FadeOutTween" 
        /// </summary>
        public ILogicTweener Comic_02_04b_FadeOutTween{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Button" 
        /// </summary>
        public ILogicButton Button{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "SkipButton" 
        /// </summary>
        public ILogicButton SkipButton{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "TapToContinue" 
        /// </summary>
        public ILogicSprite TapToContinue{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "Text" 
        /// </summary>
        public ILogicLabel Text{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "TextFadeInTween" 
        /// </summary>
        public ILogicTweener TextFadeInTween{ get; private set; }

        /// <summary>
        /// Panel : "Comic02Panel" _ Element :  "TextFadeOutTween" 
        /// </summary>
        public ILogicTweener TextFadeOutTween{ get; private set; }
        #endregion

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// This is the base constructor of the logic class for the "Comic02Panel" panel.
        /// </summary>
        public Comic02PanelLogic(AssetBundle source) : base(@"UserInterface/MetaUI/Panels/Comic02Panel",source)
        {
            // Runs after the base constructor has received the panel's resource path and asset
            // bundle, so every element property below is assigned before any other member can be
            // called.
            CreateLogicInstances();
        }

        /// <summary>
        /// Creates the logic instances.
        /// </summary>
        private void CreateLogicInstances()
        {
            // A new list replaces any earlier one. The 22 elements created below are added to it,
            // but the root panel is not; it is assigned to Panel instead.
            LogicElementList = new List<ILogicElement>();
            // The root panel has no parent. Every element below names it as its parent and is also
            // added to its Children, so the element tree and the flat list hold the same elements.
            Comic02Panel = new LogicPanel(null, @"/Comic02Panel/Comic02Panel");
            this.Panel = Comic02Panel;

            // The prompt sprite for pointer input. SetContinueGraphicState switches it together
            // with TapToContinue and Button.
            ClickToContinue = new LogicSprite(Comic02Panel, @"/Comic02Panel/ClickToContinue");
            this.LogicElementList.Add(ClickToContinue);
            this.Comic02Panel.Children.Add(ClickToContinue);

            // The comic images and their tweens sit under the ComicGroup node. Each tweener is its
            // own element, so a chain plays it by passing the element to Tween.
            Comic_02_01 = new LogicSimpleTexture(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_01");
            this.LogicElementList.Add(Comic_02_01);
            this.Comic02Panel.Children.Add(Comic_02_01);

            Comic_02_01_FadeInTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_01_FadeInTween");
            this.LogicElementList.Add(Comic_02_01_FadeInTween);
            this.Comic02Panel.Children.Add(Comic_02_01_FadeInTween);

            Comic_02_01_ScaleTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_01_ScaleTween");
            this.LogicElementList.Add(Comic_02_01_ScaleTween);
            this.Comic02Panel.Children.Add(Comic_02_01_ScaleTween);

            Comic_02_02 = new LogicSimpleTexture(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_02");
            this.LogicElementList.Add(Comic_02_02);
            this.Comic02Panel.Children.Add(Comic_02_02);

            Comic_02_02_ScaleTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_02_ScaleTween");
            this.LogicElementList.Add(Comic_02_02_ScaleTween);
            this.Comic02Panel.Children.Add(Comic_02_02_ScaleTween);

            Comic_02_02_MoveTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_02_MoveTween");
            this.LogicElementList.Add(Comic_02_02_MoveTween);
            this.Comic02Panel.Children.Add(Comic_02_02_MoveTween);

            Comic_02_03 = new LogicSimpleTexture(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_03");
            this.LogicElementList.Add(Comic_02_03);
            this.Comic02Panel.Children.Add(Comic_02_03);

            Comic_02_03_ScaleTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_03_ScaleTween");
            this.LogicElementList.Add(Comic_02_03_ScaleTween);
            this.Comic02Panel.Children.Add(Comic_02_03_ScaleTween);

            Comic_02_03_FadeInTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_03_FadeInTween");
            this.LogicElementList.Add(Comic_02_03_FadeInTween);
            this.Comic02Panel.Children.Add(Comic_02_03_FadeInTween);

            Comic_02_04 = new LogicSimpleTexture(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_04");
            this.LogicElementList.Add(Comic_02_04);
            this.Comic02Panel.Children.Add(Comic_02_04);

            Comic_02_04_ScaleTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_04_ScaleTween");
            this.LogicElementList.Add(Comic_02_04_ScaleTween);
            this.Comic02Panel.Children.Add(Comic_02_04_ScaleTween);

            Comic_02_04_FadeOutTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_04_FadeOutTween");
            this.LogicElementList.Add(Comic_02_04_FadeOutTween);
            this.Comic02Panel.Children.Add(Comic_02_04_FadeOutTween);

            Comic_02_04b = new LogicSimpleTexture(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_04b");
            this.LogicElementList.Add(Comic_02_04b);
            this.Comic02Panel.Children.Add(Comic_02_04b);

            Comic_02_04b_ScaleTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_04b_ScaleTween");
            this.LogicElementList.Add(Comic_02_04b_ScaleTween);
            this.Comic02Panel.Children.Add(Comic_02_04b_ScaleTween);

            Comic_02_04b_FadeOutTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/ComicGroup/Comic_02_04b_FadeOutTween");
            this.LogicElementList.Add(Comic_02_04b_FadeOutTween);
            this.Comic02Panel.Children.Add(Comic_02_04b_FadeOutTween);

            Button = new LogicButton(Comic02Panel, @"/Comic02Panel/Button");
            this.LogicElementList.Add(Button);
            this.Comic02Panel.Children.Add(Button);

            SkipButton = new LogicButton(Comic02Panel, @"/Comic02Panel/SkipButton");
            this.LogicElementList.Add(SkipButton);
            this.Comic02Panel.Children.Add(SkipButton);

            TapToContinue = new LogicSprite(Comic02Panel, @"/Comic02Panel/TapToContinue");
            this.LogicElementList.Add(TapToContinue);
            this.Comic02Panel.Children.Add(TapToContinue);

            // The caption label and both of its fade tweens sit under TextGroup. Every text change
            // reuses these same two tweeners.
            Text = new LogicLabel(Comic02Panel, @"/Comic02Panel/TextGroup/Text");
            this.LogicElementList.Add(Text);
            this.Comic02Panel.Children.Add(Text);

            TextFadeInTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/TextGroup/TextFadeInTween");
            this.LogicElementList.Add(TextFadeInTween);
            this.Comic02Panel.Children.Add(TextFadeInTween);

            TextFadeOutTween = new LogicTweener(Comic02Panel, @"/Comic02Panel/TextGroup/TextFadeOutTween");
            this.LogicElementList.Add(TextFadeOutTween);
            this.Comic02Panel.Children.Add(TextFadeOutTween);

        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public override void Dispose()
        {
            // The animation chain and the bindings are disposed before the base class disposes the
            // elements that the chain tweens.
            DisposeBindings();
            base.Dispose();
        }
        #endregion

        #region Methods

      

        /// <summary>
        /// This method is used to initialize the logic class.
        /// </summary>
        protected override void InitializeLogicClass()
        {
           
        }

        /// <summary>
        /// Sets the spoken texts, the trigger to fire at the end and the UI context.
        /// </summary>
        /// <param name="spokenTexts">Localization keys of the texts shown per step.</param>
        /// <param name="triggerableElement">Element fired when the comic ends.</param>
        /// <param name="triggerCallback">Callback id passed to the trigger.</param>
        /// <param name="uiContext">The UI context.</param>
        public void SetData(IEnumerable<string> spokenTexts, ITriggerableElement triggerableElement, int triggerCallback, IUIContext uiContext)
        {
            // Only stores references; nothing is shown or started here. Calling it again replaces
            // all four values for later steps.
            mUiContext = uiContext;
            mTriggerCallback = triggerCallback;
            mTriggerableElement = triggerableElement;
            mSpokenTexts = spokenTexts;
        }

        /// <summary>
        /// Builds and starts the animation chain for one comic step from the step pieces below, as
        /// the first comic does. Steps 0 to 4 each show a panel and a text line, step 5 fades out
        /// and fires the trigger, and step 99 (skip) fires the trigger without any animation.
        /// </summary>
        public void ShowCurrentStep(int currentStep)
        {
            // Holds the end of the chain being built. Steps 0 and 3 add their fade-in through a
            // helper, so the chain is built in two statements.
            IAnimationBinding action;

            // The previous step's chain is disposed first, so it cannot keep tweening or show the
            // continue prompt after this step starts.
            DisposeBindings();
            // A new repository is created on every call, bound to the context's update dispatcher.
            // Even step 99 and unknown step numbers get an empty one that is then initialized.
            mAnimations = new AnimationRepository(mUiContext.UpdateDispatcher);

            // Step numbers other than 0 to 5 and 99 build no chain and fire nothing. The old chain
            // has still been disposed by then.
            switch (currentStep)
            {
                // The first texture and caption are set while the image is still hidden by its
                // fade. The image then fades in, and only after that do the scale and the caption
                // fade-in run together.
                case 0:
                    action = mAnimations.TriggerImmediate()
                        .Do(HideContinueForPanel01)
                        .Do(LoadTexture01)
                        .Do(SetFirstText);
                    action = FadeInPanel01(action)
                        .Parallel(ScalePanel01, FadeInFirstText)
                        .Do(ShowContinueAfterPanel01);
                    break;
                // Panel 01 is hidden at once, before panel 02 starts scaling. At the same time the
                // caption fades out, changes to key 1 and fades back in.
                case 1:
                    action = mAnimations.TriggerImmediate()
                        .Do(HideContinueForPanel02)
                        .Do(LoadTexture02)
                        .Do(HidePanel01)
                        .Parallel(ScalePanel02, ChangeToSecondText)
                        .Do(ShowContinueAfterPanel02);
                    break;
                // Panel 02 jumps to 1.2 scale at once, and then its move tween runs alongside the
                // caption change to key 2. No new texture is loaded in this step.
                case 2:
                    action = mAnimations.TriggerImmediate()
                        .Do(HideContinueForPanel02Move)
                        .Do(EnlargePanel02)
                        .Parallel(MovePanel02, ChangeToThirdText)
                        .Do(ShowContinueAfterPanel02Move);
                    break;
                // Panel 02 stays visible until panel 03 has finished fading in and the scale and
                // caption change have both completed. Only then is panel 02 hidden.
                case 3:
                    action = mAnimations.TriggerImmediate()
                        .Do(HideContinueForPanel03)
                        .Do(LoadTexture03);
                    action = FadeInPanel03(action)
                        .Parallel(ScalePanel03, ChangeToFourthText)
                        .Do(HidePanel02AfterPanel03)
                        .Do(ShowContinueAfterPanel03);
                    break;
                // Both step 4 textures load first, and panels 02 and 03 are hidden at once. Panel
                // 04b scales and fades out while panel 04 scales and the caption changes to key 4.
                // Panel 04b is hidden only after all four branches finish.
                case 4:
                    action = mAnimations.TriggerImmediate()
                        .Do(HideContinueForPanel04)
                        .Do(LoadTexture04)
                        .Do(LoadTexture04b)
                        .Do(HidePanel02BeforePanel04)
                        .Do(HidePanel03BeforePanel04)
                        .Parallel(ScalePanel04b, FadeOutPanel04b, ScalePanel04, ChangeToFifthText)
                        .Do(HidePanel04b)
                        .Do(ShowContinueAfterPanel04);
                    break;
                // Panels 01 to 03 are hidden whichever earlier steps ran. Panel 04 and the caption
                // then fade out together. The continue prompt stays hidden, because this step
                // never shows it again.
                case 5:
                    action = mAnimations.TriggerImmediate()
                        .Do(HideContinueForEnd)
                        .Do(HidePanel01AtEnd)
                        .Do(HidePanel02AtEnd)
                        .Do(HidePanel03AtEnd)
                        .Parallel(FadeOutPanel04, FadeOutText);

                    // The trigger fires only after both fade-outs; a callback of zero or less
                    // means no trigger is fired.
                    if (mTriggerCallback > 0)
                        action.Do(FireTriggerCallback);
                    break;

                //special case for sending callback without an animation chain
                case 99:
                    // Fires at once with no tweens. The prompt and all panel states are left as
                    // the previous step set them.
                    if (mTriggerCallback > 0)
                        FireTriggerCallback();
                    break;
            }
            // The bindings are initialized before the repository, after the whole chain has been
            // described in the switch.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
        #endregion

        #region Helper class

        /// <summary>
        /// Button visibility follows the prompt, so it is hidden while a step animates and shown
        /// again when the step's chain reaches its final Do.
        /// </summary>
        private void SetContinueGraphicState(bool state)
        {
            Helper.SetContinueGraphicState(state, TapToContinue, ClickToContinue);
            Button.Visible = state;
        }

        /// <summary>
        /// Dispose all animations and bindings.
        /// </summary>
        private void DisposeBindings()
        {
            // mAnimations is only created by ShowCurrentStep, so this guard is what keeps Dispose
            // from failing when no step was shown.
            if (mAnimations != null)
                mAnimations.Dispose();

            // Runs even when mAnimations is null. The same repository instance is initialized
            // again by the next ShowCurrentStep.
            mBindings.Dispose();
        }
        #endregion

        private void HideContinueForPanel01() => SetContinueGraphicState(false);
        /// <summary>
        /// Image.Texture(element) returns a setter, which is invoked with the resource path to put
        /// that texture on the element.
        /// </summary>
        private void LoadTexture01() => Image.Texture(Comic_02_01).Invoke(TEXTURE_01);

        /// <summary>
        /// TranslateText receives the key at index 0. If the sequence is empty, it receives null
        /// instead.
        /// </summary>
        private void SetFirstText() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(0));

        /// <summary>
        /// The piece methods that take a chain add their tweens to it and return the binding.
        /// ShowCurrentStep passes them to Parallel, where each runs as a branch, or applies them
        /// directly to extend the chain.
        /// </summary>
        private IAnimationBinding FadeInPanel01(IAnimationChain c) => c.Tween(Comic_02_01_FadeInTween);

        private IAnimationBinding ScalePanel01(IAnimationChain c) => c.Tween(Comic_02_01_ScaleTween);

        private IAnimationBinding FadeInFirstText(IAnimationChain c) => c.Tween(TextFadeInTween);
        private void ShowContinueAfterPanel01() => SetContinueGraphicState(true);
        private void HideContinueForPanel02() => SetContinueGraphicState(false);
        private void LoadTexture02() => Image.Texture(Comic_02_02).Invoke(TEXTURE_02);

        /// <summary>
        /// Runs before panel 02 scales in, so the two panels never show together during step 1.
        /// </summary>
        private void HidePanel01() => Comic_02_01.Visible = false;

        private IAnimationBinding ScalePanel02(IAnimationChain c) => c.Tween(Comic_02_02_ScaleTween);

        /// <summary>
        /// Each caption change is a sequence of three parts: fade out, set the translated text for
        /// that step's key, then fade in. The new text is therefore swapped only while the label is
        /// faded out.
        /// </summary>
        private IAnimationBinding ChangeToSecondText(IAnimationChain c) => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(1))).Tween(TextFadeInTween);

        private void ShowContinueAfterPanel02() => SetContinueGraphicState(true);
        private void HideContinueForPanel02Move() => SetContinueGraphicState(false);

        /// <summary>
        /// Sets the scale directly on the GameObject transform with no tween, to 1.2 on x and y
        /// while z stays 1. MovePanel02 then runs at that size.
        /// </summary>
        private void EnlargePanel02() => Comic_02_02.ConnectorComponent.GameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);

        private IAnimationBinding MovePanel02(IAnimationChain c) => c.Tween(Comic_02_02_MoveTween);

        private IAnimationBinding ChangeToThirdText(IAnimationChain c) => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(2))).Tween(TextFadeInTween);

        private void ShowContinueAfterPanel02Move() => SetContinueGraphicState(true);
        private void HideContinueForPanel03() => SetContinueGraphicState(false);
        private void LoadTexture03() => Image.Texture(Comic_02_03).Invoke(TEXTURE_03);

        private IAnimationBinding FadeInPanel03(IAnimationChain c) => c.Tween(Comic_02_03_FadeInTween);

        private IAnimationBinding ScalePanel03(IAnimationChain c) => c.Tween(Comic_02_03_ScaleTween);

        private IAnimationBinding ChangeToFourthText(IAnimationChain c) => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(3))).Tween(TextFadeInTween);

        /// <summary>
        /// Placed after the Parallel in step 3, so it waits for the panel 03 scale and the caption
        /// change to finish.
        /// </summary>
        private void HidePanel02AfterPanel03() => Comic_02_02.Visible = false;
        private void ShowContinueAfterPanel03() => SetContinueGraphicState(true);
        private void HideContinueForPanel04() => SetContinueGraphicState(false);
        private void LoadTexture04() => Image.Texture(Comic_02_04).Invoke(TEXTURE_04);

        private void LoadTexture04b() => Image.Texture(Comic_02_04b).Invoke(TEXTURE_04B);

        /// <summary>
        /// In step 4 this runs again even if step 3 already hid panel 02. Setting Visible to false
        /// twice leaves it hidden.
        /// </summary>
        private void HidePanel02BeforePanel04() => Comic_02_02.Visible = false;

        private void HidePanel03BeforePanel04() => Comic_02_03.Visible = false;

        /// <summary>
        /// Runs as a parallel branch with the panel 04b fade-out, the panel 04 scale and the
        /// caption change. The step waits for all four before hiding panel 04b.
        /// </summary>
        private IAnimationBinding ScalePanel04b(IAnimationChain c) => c.Tween(Comic_02_04b_ScaleTween);

        private IAnimationBinding FadeOutPanel04b(IAnimationChain c) => c.Tween(Comic_02_04b_FadeOutTween);

        private IAnimationBinding ScalePanel04(IAnimationChain c) => c.Tween(Comic_02_04_ScaleTween);

        private IAnimationBinding ChangeToFifthText(IAnimationChain c) => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(4))).Tween(TextFadeInTween);

        /// <summary>
        /// Hidden only after its own fade-out branch and the other three branches have finished.
        /// </summary>
        private void HidePanel04b() => Comic_02_04b.Visible = false;
        private void ShowContinueAfterPanel04() => SetContinueGraphicState(true);
        private void HideContinueForEnd() => SetContinueGraphicState(false);

        /// <summary>
        /// The three hides at the end repeat earlier ones, so step 5 leaves the same state even
        /// when it is shown without steps 1 to 4.
        /// </summary>
        private void HidePanel01AtEnd() => Comic_02_01.Visible = false;

        private void HidePanel02AtEnd() => Comic_02_02.Visible = false;

        private void HidePanel03AtEnd() => Comic_02_03.Visible = false;

        /// <summary>
        /// Runs together with FadeOutText. The trigger added after this Parallel waits for both
        /// fade-outs.
        /// </summary>
        private IAnimationBinding FadeOutPanel04(IAnimationChain c) => c.Tween(Comic_02_04_FadeOutTween);

        private IAnimationBinding FadeOutText(IAnimationChain c) => c.Tween(TextFadeOutTween);

        /// <summary>
        /// Callers check that mTriggerCallback is above zero, so the cast never wraps a negative
        /// value. A callback of 7, for example, is fired as 7UL.
        /// </summary>
        private void FireTriggerCallback() => mTriggerableElement.Fire((ulong)mTriggerCallback);
    }
}
