/*
 * Plays a ten-step comic cutscene, one step per call. The constructor wraps every texture,
 * tweener, label, sprite and button under the panel's hierarchy path in a logic element, then
 * registers it in LogicElementList and as a child of the root panel. SetData must run before
 * ShowCurrentStep, because it stores the spoken text keys, the trigger target, the callback id and
 * the UI context whose update dispatcher drives the animations. Each ShowCurrentStep call throws
 * away the previous animation repository and builds a new step-specific chain that swaps panel
 * textures, runs tweens and crossfades the localized caption. Step 9 fades everything out and
 * fires the callback, and step 99 fires it with no animation.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using UnityEngine;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.Comic01Panel;
using Dalvevio.Unity;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.UserInterface.Animations;
using System.Linq;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.Client.Interfaces.UserInterface;

namespace RENSAREN.Client.UserInterface.Comic01Panel
{
    public class Comic01PanelLogic : AParsedUserInterfaceBase, IComic01Panel
    {
        #region Constants

        /// <summary>
        /// Shared prefix for the six texture constants, which are joined at compile time. For
        /// example, TEXTURE_03 becomes PATH followed by "comic_01_03". Each constant is handed to
        /// Image.Texture in the step that first shows that panel.
        /// </summary>
        private const string PATH = "GUI/Textures/Comics/";

        private const string TEXTURE_01 = PATH + "comic_01_01";
        private const string TEXTURE_02 = PATH + "comic_01_02";
        private const string TEXTURE_03 = PATH + "comic_01_03";
        private const string TEXTURE_04 = PATH + "comic_01_04";
        private const string TEXTURE_05 = PATH + "comic_01_05";
        private const string TEXTURE_06 = PATH + "comic_01_06";

        #endregion

        #region Global Variables

        /// <summary>
        /// Created once and reused for the panel's whole life: DisposeBindings clears it at the
        /// start of every step and Dispose, and ShowCurrentStep initializes it again at the end.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Null until the first ShowCurrentStep, which is why DisposeBindings checks it; each step
        /// then replaces it with a new repository bound to the current UI context.
        /// </summary>
        private AnimationRepository mAnimations;
        /// <summary>
        /// Localization keys indexed by step number (step n reads element n). A missing index
        /// yields null from ElementAtOrDefault, and that null is passed on to TranslateText. A lazy
        /// sequence is enumerated again on each access.
        /// </summary>
        private IEnumerable<string> mSpokenTexts;
        private ITriggerableElement mTriggerableElement;
        /// <summary>
        /// Id passed to the trigger element. It is fired only when greater than zero, after a cast
        /// to UInt64, so zero or a negative value means no callback.
        /// </summary>
        private int mTriggerCallback;
        /// <summary>
        /// Supplies the UpdateDispatcher for each new AnimationRepository; ShowCurrentStep
        /// dereferences it, so SetData has to be called first.
        /// </summary>
        private IUIContext mUiContext;

        #endregion

        #region Properties

        /// <summary>
        /// Root of the element tree. Every other element is created with it as parent, and it is
        /// also assigned to the base Panel.
        /// </summary>
        public ILogicPanel Comic01Panel { get; private set; }

        /// <summary>
        /// Each comic panel pairs a texture with the tweeners that animate it; the step chains
        /// below decide which tweens run, in what order and alongside which caption change.
        /// </summary>
        public ILogicSimpleTexture Comic_01_01 { get; private set; }
        public ILogicTweener Comic_01_01_FadeInTween { get; private set; }
        public ILogicTweener Comic_01_01_ScaleTween { get; private set; }
        
        public ILogicSimpleTexture Comic_01_02 { get; private set; }
        public ILogicTweener Comic_01_02_ScaleTween { get; private set; }

        public ILogicSimpleTexture Comic_01_03 { get; private set; }

        public ILogicSimpleTexture Comic_01_04 { get; private set; }
        public ILogicTweener Comic_01_04_FadeInTween { get; private set; }
        public ILogicTweener Comic_01_04_ScaleTween { get; private set; }
        public ILogicTweener Comic_01_04_MoveTween { get; private set; }

        public ILogicSimpleTexture Comic_01_05 { get; private set; }
        public ILogicTweener Comic_01_05_ScaleTween { get; private set; }
        public ILogicTweener Comic_01_05_MoveTween01 { get; private set; }
        public ILogicTweener Comic_01_05_MoveTween02 { get; private set; }
        public ILogicTweener Comic_01_05_FadeOutTween { get; private set; }
        /// <summary>
        /// Overlay shown at step 8 while panel 5 is hidden, then faded out by its own tweener as
        /// panel 6 scales in.
        /// </summary>
        public ILogicGameObject Comic_01_05_WhiteBlend { get; private set; }
        public ILogicTweener Comic_01_05_WhiteBlend_FadeOutTween { get; private set; }

        public ILogicSimpleTexture Comic_01_06 { get; private set; }
        public ILogicTweener Comic_01_06_FadeInTween { get; private set; }
        public ILogicTweener Comic_01_06_FadeOutTween { get; private set; }
        public ILogicTweener Comic_01_06_ScaleTween { get; private set; }

        /// <summary>
        /// Enabled at step 8 together with the white blend, in the same parallel block.
        /// </summary>
        public ILogicGameObject Comic_01_05_SoundObject { get; private set; }

        /// <summary>
        /// Its visibility is switched together with the tap/click sprites by
        /// SetContinueGraphicState.
        /// </summary>
        public ILogicButton Button { get; private set; }
        public ILogicLabel Text { get; private set; }
        public ILogicTweener TextFadeInTween { get; private set; }
        public ILogicTweener TextFadeOutTween { get; private set; }
        /// <summary>
        /// Tap and click variants of the continue hint; the Helper decides which of the two is
        /// shown.
        /// </summary>
        public ILogicSprite TapToContinue { get; private set; }
        public ILogicSprite ClickToContinue { get; private set; }

        public ILogicButton SkipButton { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The base constructor receives the prefab path and asset bundle and runs before the
        /// wrappers are built here.
        /// </summary>
        public Comic01PanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/Comic01Panel", source)
        {
            CreateLogicInstances();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every element follows the same pattern: construct it with the root panel as parent and
        /// its hierarchy path, then add it to LogicElementList and to Comic01Panel.Children. The
        /// root itself has a null parent and goes into neither collection. A new element must be
        /// added to both collections in the same way.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            Comic01Panel = new LogicPanel(null, "/Comic01Panel/Comic01Panel");
            Panel = Comic01Panel;

            Comic_01_01 = new LogicSimpleTexture(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_01");
            LogicElementList.Add(Comic_01_01);
            Comic01Panel.Children.Add(Comic_01_01);
            Comic_01_01_FadeInTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_01_FadeInTween");
            LogicElementList.Add(Comic_01_01_FadeInTween);
            Comic01Panel.Children.Add(Comic_01_01_FadeInTween);
            Comic_01_01_ScaleTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_01_ScaleTween");
            LogicElementList.Add(Comic_01_01_ScaleTween);
            Comic01Panel.Children.Add(Comic_01_01_ScaleTween);

            Comic_01_02 = new LogicSimpleTexture(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_02");
            LogicElementList.Add(Comic_01_02);
            Comic01Panel.Children.Add(Comic_01_02);
            Comic_01_02_ScaleTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_02_ScaleTween");
            LogicElementList.Add(Comic_01_02_ScaleTween);
            Comic01Panel.Children.Add(Comic_01_02_ScaleTween);

            Comic_01_03 = new LogicSimpleTexture(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_03");
            LogicElementList.Add(Comic_01_03);
            Comic01Panel.Children.Add(Comic_01_03);

            Comic_01_04 = new LogicSimpleTexture(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_04");
            LogicElementList.Add(Comic_01_04);
            Comic01Panel.Children.Add(Comic_01_04);
            Comic_01_04_FadeInTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_04_FadeInTween");
            LogicElementList.Add(Comic_01_04_FadeInTween);
            Comic01Panel.Children.Add(Comic_01_04_FadeInTween);
            Comic_01_04_ScaleTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_04_ScaleTween");
            LogicElementList.Add(Comic_01_04_ScaleTween);
            Comic01Panel.Children.Add(Comic_01_04_ScaleTween);
            Comic_01_04_MoveTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_04_MoveTween");
            LogicElementList.Add(Comic_01_04_MoveTween);
            Comic01Panel.Children.Add(Comic_01_04_MoveTween);

            Comic_01_05 = new LogicSimpleTexture(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_05");
            LogicElementList.Add(Comic_01_05);
            Comic01Panel.Children.Add(Comic_01_05);
            Comic_01_05_ScaleTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_05_ScaleTween");
            LogicElementList.Add(Comic_01_05_ScaleTween);
            Comic01Panel.Children.Add(Comic_01_05_ScaleTween);
            Comic_01_05_MoveTween01 = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_05_MoveTween01");
            LogicElementList.Add(Comic_01_05_MoveTween01);
            Comic01Panel.Children.Add(Comic_01_05_MoveTween01);
            Comic_01_05_MoveTween02 = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_05_MoveTween02");
            LogicElementList.Add(Comic_01_05_MoveTween02);
            Comic01Panel.Children.Add(Comic_01_05_MoveTween02);
            Comic_01_05_FadeOutTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_05_FadeOutTween");
            LogicElementList.Add(Comic_01_05_FadeOutTween);
            Comic01Panel.Children.Add(Comic_01_05_FadeOutTween);
            Comic_01_05_WhiteBlend = new LogicGameObject(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_05_WhiteBlend");
            LogicElementList.Add(Comic_01_05_WhiteBlend);
            Comic01Panel.Children.Add(Comic_01_05_WhiteBlend);
            Comic_01_05_WhiteBlend_FadeOutTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_05_WhiteBlend_FadeOutTween");
            LogicElementList.Add(Comic_01_05_WhiteBlend_FadeOutTween);
            Comic01Panel.Children.Add(Comic_01_05_WhiteBlend_FadeOutTween);

            Comic_01_06 = new LogicSimpleTexture(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_06");
            LogicElementList.Add(Comic_01_06);
            Comic01Panel.Children.Add(Comic_01_06);
            Comic_01_06_FadeInTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_06_FadeInTween");
            LogicElementList.Add(Comic_01_06_FadeInTween);
            Comic01Panel.Children.Add(Comic_01_06_FadeInTween);
            Comic_01_06_FadeOutTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_06_FadeOutTween");
            LogicElementList.Add(Comic_01_06_FadeOutTween);
            Comic01Panel.Children.Add(Comic_01_06_FadeOutTween);
            Comic_01_06_ScaleTween = new LogicTweener(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_06_ScaleTween");
            LogicElementList.Add(Comic_01_06_ScaleTween);
            Comic01Panel.Children.Add(Comic_01_06_ScaleTween);

            Comic_01_05_SoundObject = new LogicGameObject(Comic01Panel, "/Comic01Panel/ComicGroup/Comic_01_05_SoundObject");
            LogicElementList.Add(Comic_01_05_SoundObject);
            Comic01Panel.Children.Add(Comic_01_05_SoundObject);

            Button = new LogicButton(Comic01Panel, "/Comic01Panel/Button");
            LogicElementList.Add(Button);
            Comic01Panel.Children.Add(Button);

            Text = new LogicLabel(Comic01Panel, "/Comic01Panel/TextGroup/Text");
            LogicElementList.Add(Text);
            Comic01Panel.Children.Add(Text);
            TextFadeInTween = new LogicTweener(Comic01Panel, "/Comic01Panel/TextGroup/TextFadeInTween");
            LogicElementList.Add(TextFadeInTween);
            Comic01Panel.Children.Add(TextFadeInTween);
            TextFadeOutTween = new LogicTweener(Comic01Panel, "/Comic01Panel/TextGroup/TextFadeOutTween");
            LogicElementList.Add(TextFadeOutTween);
            Comic01Panel.Children.Add(TextFadeOutTween);
            TapToContinue = new LogicSprite(Comic01Panel, "/Comic01Panel/TapToContinue");
            LogicElementList.Add(TapToContinue);
            Comic01Panel.Children.Add(TapToContinue);
            ClickToContinue = new LogicSprite(Comic01Panel, "/Comic01Panel/ClickToContinue");
            LogicElementList.Add(ClickToContinue);
            Comic01Panel.Children.Add(ClickToContinue);

            SkipButton = new LogicButton(Comic01Panel, "/Comic01Panel/SkipButton");
            LogicElementList.Add(SkipButton);
            Comic01Panel.Children.Add(SkipButton);
        }

        #region AParsedUserInterfaceBase

        /// <summary>
        /// The animation repository and bindings are released before base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            DisposeBindings();
            base.Dispose();
        }

        /// <summary>
        /// Left empty because all element setup happens in the constructor.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

        #endregion

        #region IComic01Panel

        /// <summary>
        /// Stores the references only; nothing is animated or fired until ShowCurrentStep is
        /// called.
        /// </summary>
        public void SetData(IEnumerable<string> spokenTexts, ITriggerableElement triggerableElement, int triggerCallback, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mTriggerCallback = triggerCallback;
            mTriggerableElement = triggerableElement;
            mSpokenTexts = spokenTexts;
        }

        /// <summary>
        /// Builds and queues the animation for one step. Steps are expected in increasing order,
        /// because later steps rely on earlier ones having loaded textures and hidden panels; for
        /// example, step 5 hides panels 3 and 4, which steps 3 and 4 showed.
        /// </summary>
        public void ShowCurrentStep(int currentStep)
        {
            IAnimationBinding action;

            // The previous step's chain and bindings are disposed first, so calling this again,
            // even while a step is still animating, replaces that step with a fresh repository.
            DisposeBindings();
            mAnimations = new AnimationRepository(mUiContext.UpdateDispatcher);

            // A value outside 0 to 9 and 99 matches no case, so the new repository is initialized
            // with an empty chain and nothing visible changes.
            switch (currentStep)
            {
                // Step 0: the caption text is set before TextFadeInTween runs, so it appears
                // already translated. The first panel fades in before it scales, while the scale
                // runs alongside the caption fade-in.
                case 0:
                    action = mAnimations.TriggerImmediate()
                        .Do(() => SetContinueGraphicState(false))
                        .Do(() => Image.Texture(Comic_01_01)(TEXTURE_01))
                        .Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(0)))
                        .Tween(Comic_01_01_FadeInTween)
                        .Parallel(
                            c => c.Tween(Comic_01_01_ScaleTween),
                            c => c.Tween(TextFadeInTween)
                        )
                        .Do(() => SetContinueGraphicState(true));
                    break;
                // Step 1: panel 1 is hidden and panel 2's texture is loaded while the caption
                // crossfades. The text is replaced only between TextFadeOutTween and
                // TextFadeInTween, so the swap happens while the caption is hidden.
                case 1:
                    action = mAnimations.TriggerImmediate()
                        .Do(() => SetContinueGraphicState(false))
                        .Do(() => Comic_01_01.Visible = false)
                        .Parallel(
                            c => c.Do(() => Image.Texture(Comic_01_02)(TEXTURE_02)),
                            c => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(1))).Tween(TextFadeInTween)
                        )
                        .Do(() => SetContinueGraphicState(true));
                    break;
                // Step 2 loads no texture; it scales panel 2, which step 1 already set up.
                case 2:
                    action = mAnimations.TriggerImmediate()
                        .Do(() => SetContinueGraphicState(false))
                        .Parallel(
                            c => c.Tween(Comic_01_02_ScaleTween),
                            c => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(2))).Tween(TextFadeInTween)
                        )
                        .Do(() => SetContinueGraphicState(true));
                    break;
                // Step 3 hides panel 2 and shows panel 3 with the same fade-out, swap, fade-in
                // caption pattern.
                case 3:
                    action = mAnimations.TriggerImmediate()
                        .Do(() => SetContinueGraphicState(false))
                        .Do(() => Comic_01_02.Visible = false)
                        .Parallel(
                            c => c.Do(() => Image.Texture(Comic_01_03)(TEXTURE_03)),
                            c => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(3))).Tween(TextFadeInTween)
                        )
                        .Do(() => SetContinueGraphicState(true));
                    break;
                // Step 4 runs two parallel blocks one after the other: first panel 4 fades in
                // during the caption crossfade, and only then do its move and scale tweens run
                // together.
                case 4:
                    action = mAnimations.TriggerImmediate()
                        .Do(() => SetContinueGraphicState(false))
                        .Do(() => Image.Texture(Comic_01_04)(TEXTURE_04))
                        .Parallel(
                            c => c.Tween(Comic_01_04_FadeInTween),
                            c => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(4))).Tween(TextFadeInTween)
                        )
                        .Parallel(
                            c => c.Tween(Comic_01_04_MoveTween),
                            c => c.Tween(Comic_01_04_ScaleTween)
                        )
                        .Do(() => SetContinueGraphicState(true));
                    break;
                // Step 5 hides panels 3 and 4 before loading panel 5's texture, then scales panel
                // 5 during the caption crossfade.
                case 5:
                    action = mAnimations.TriggerImmediate()
                        .Do(() => SetContinueGraphicState(false))
                        .Do(() => Comic_01_03.Visible = false)
                        .Do(() => Comic_01_04.Visible = false)
                        .Do(() => Image.Texture(Comic_01_05)(TEXTURE_05))
                        .Parallel(
                            c => c.Tween(Comic_01_05_ScaleTween),
                            c => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(5))).Tween(TextFadeInTween)
                        )
                        .Do(() => SetContinueGraphicState(true));
                    break;
                // Step 6 runs panel 5's first move tween; step 7 runs the second one.
                case 6:
                    action = mAnimations.TriggerImmediate()
                        .Do(() => SetContinueGraphicState(false))
                        .Parallel(
                            c => c.Tween(Comic_01_05_MoveTween01),
                            c => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(6))).Tween(TextFadeInTween)
                        )
                        .Do(() => SetContinueGraphicState(true));
                    break;
                case 7:
                    action = mAnimations.TriggerImmediate()
                        .Do(() => SetContinueGraphicState(false))
                        .Parallel(
                            c => c.Tween(Comic_01_05_MoveTween02),
                            c => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(7))).Tween(TextFadeInTween)
                        )
                        .Do(() => SetContinueGraphicState(true));
                    break;
                // Step 8: the caption fades out first, then the white blend is shown, panel 5 is
                // hidden and the sound object is enabled, all in one parallel block. After a 0.2
                // wait, panel 6 gets its texture and scales while the blend fades out. The caption
                // block runs TextFadeOutTween again before it swaps in text 8.
                case 8:
                    action = mAnimations.TriggerImmediate()
                        .Do(() => SetContinueGraphicState(false))
                        .Tween(TextFadeOutTween)
                        .Parallel(
                            c => c.Do(() => Comic_01_05_WhiteBlend.Visible = true),
                            c => c.Do(() => Comic_01_05.Visible = false),
                            c => c.Do(() => Comic_01_05_SoundObject.IsEnabled = true)
                        )
                        .Wait(0.2f)
                        .Do(() => Image.Texture(Comic_01_06)(TEXTURE_06))
                        .Parallel(
                            c => c.Tween(Comic_01_05_WhiteBlend_FadeOutTween),
                            c => c.Tween(Comic_01_06_ScaleTween),
                            c => c.Tween(TextFadeOutTween).Do(() => Text.Text = LocalizationManager.Instance.TranslateText(mSpokenTexts.ElementAtOrDefault(8))).Tween(TextFadeInTween)
                        )
                        .Do(() => SetContinueGraphicState(true));
                    break;
                // Step 9 hides the continue graphics and never shows them again. Panel 6 and the
                // caption fade out together, and the optional callback is appended after those
                // fades.
                case 9:
                    action = mAnimations.TriggerImmediate()
                        .Do(() => SetContinueGraphicState(false))
                        .Parallel(
                            c => c.Tween(Comic_01_06_FadeOutTween),
                            c => c.Tween(TextFadeOutTween)
                        );

                    // Adding Do after the chain is built puts the callback at the end, so it fires
                    // only once both fades have finished.
                    if (mTriggerCallback > 0)
                        action.Do(() => mTriggerableElement.Fire((UInt64) mTriggerCallback));
                    break;

                //special case for sending callback without an animation chain
                case 99:
                    // Fires synchronously inside this call, with no dispatcher involved; the empty
                    // repository below is still created and initialized.
                    if (mTriggerCallback > 0)
                        mTriggerableElement.Fire((UInt64) mTriggerCallback);
                    break;
            }
            // Initialization happens only after the switch has finished adding steps to the chain,
            // including the callback that step 9 appends.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Every step from 0 to 9 calls this with false as its first action; steps 0 to 8 call it
        /// with true as their last. The button is visible exactly when the continue hint is.
        /// </summary>
        private void SetContinueGraphicState(bool state)
        {
            Helper.SetContinueGraphicState(state, TapToContinue, ClickToContinue);
            Button.Visible = state;
        }

        /// <summary>
        /// The null check covers the case where no step has been shown yet, as when Dispose is
        /// called right after construction. mBindings is always disposed, because it is never null.
        /// </summary>
        private void DisposeBindings()
        {
            if(mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
        }

        #endregion

        #endregion
    }
}
