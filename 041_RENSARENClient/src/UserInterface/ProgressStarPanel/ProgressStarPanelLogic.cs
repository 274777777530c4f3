using Dalvevio.Unity.Audio;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ProgressStarPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ProgressStarPanel
{
    public class ProgressStarPanelLogic : AParsedUserInterfaceBase, IProgressStarPanel
    {
        public ILogicPanel ProgressStarPanel { get; private set; }
        public ILogicSprite Color { get; private set; }
        public ILogicTweener TweenColorOn { get; private set; }
        public ILogicSprite Glow { get; private set; }
        public ILogicSprite HighlightEffect { get; private set; }
        public ILogicTweener TweenHighlightEffectColorOn { get; private set; }
        public ILogicTweener TweenHighlightEffectScaleOn { get; private set; }
        public ILogicSprite Star { get; private set; }
        public ILogicTweener TweenStarColorOn { get; private set; }
        
        /// <summary>
        /// The binding repository for this panel.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// A repository of animations to run on this panel.
        /// </summary>
        private AnimationRepository mAnimations;

        /// <summary>
        /// The index of the star in the celebrations.
        /// </summary>
        private int mStarIndex;

        /// <summary>
        /// The UI context this panel was initialized with.
        /// </summary>
        private IUIContext mUiContext;

        /// <summary>
        /// Initializes all logic elements
        /// </summary>
        /// <param name="source"></param>
        public ProgressStarPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/ProgressStarPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            // The panel is created with no parent and is the root for every element below. Each
            // element is also added to LogicElementList and to the panel's children.
            ProgressStarPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/ProgressStarPanel/ProgressStarPanel");
            Panel = ProgressStarPanel;
            this.Color = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.ProgressStarPanel, "/ProgressStarPanel/Color");
            LogicElementList.Add(Color);
            ProgressStarPanel.Children.Add(Color);
            this.TweenColorOn = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ProgressStarPanel, "/ProgressStarPanel/TweenColorOn");
            LogicElementList.Add(TweenColorOn);
            ProgressStarPanel.Children.Add(TweenColorOn);
            this.Glow = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.ProgressStarPanel, "/ProgressStarPanel/Glow");
            LogicElementList.Add(Glow);
            ProgressStarPanel.Children.Add(Glow);
            this.HighlightEffect = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.ProgressStarPanel, "/ProgressStarPanel/HighlightEffect");
            LogicElementList.Add(HighlightEffect);
            ProgressStarPanel.Children.Add(HighlightEffect);
            this.TweenHighlightEffectColorOn = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ProgressStarPanel, "/ProgressStarPanel/TweenHighlightEffectColorOn");
            LogicElementList.Add(TweenHighlightEffectColorOn);
            ProgressStarPanel.Children.Add(TweenHighlightEffectColorOn);
            this.TweenHighlightEffectScaleOn = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ProgressStarPanel, "/ProgressStarPanel/TweenHighlightEffectScaleOn");
            LogicElementList.Add(TweenHighlightEffectScaleOn);
            ProgressStarPanel.Children.Add(TweenHighlightEffectScaleOn);
            this.Star = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.ProgressStarPanel, "/ProgressStarPanel/Star");
            LogicElementList.Add(Star);
            ProgressStarPanel.Children.Add(Star);
            this.TweenStarColorOn = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ProgressStarPanel, "/ProgressStarPanel/TweenStarColorOn");
            LogicElementList.Add(TweenStarColorOn);
            ProgressStarPanel.Children.Add(TweenStarColorOn);
        }

        /// <summary>
        /// Disposes all child code.
        /// </summary>
        public override void Dispose()
        {
            // mAnimations is set only by SetData, so it stays null if the panel is disposed before
            // any data is set.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// The color when this star is active.
        /// </summary>
        private Color ColorActive { get { return mUiContext.Config.ProgressStarActive.ToUnity(); } }

        /// <summary>
        /// The color when this star is inactive.
        /// </summary>
        private Color ColorInactive { get { return mUiContext.Config.LeagueDefaultFontColor.ToUnity(); } }

        /// <summary>
        /// The star color when this star is active.
        /// </summary>
        private Color StarActive { get { return UnityEngine.Color.white; } }

        /// <summary>
        /// The star color when this star is inactive.
        /// </summary>
        private Color StarInactive { get { return mUiContext.Config.ButtonDisabledColor.ToUnity(); } }

        /// <summary>
        /// Called when we want to initialize our MonoBehaviour.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            
        }

        /// <summary>
        /// Set the data for this UI when it's still.
        /// </summary>
        /// <param name="filled"></param>
        /// <param name="animateFill"></param>
        /// <param name="uiContext"></param>
        public void SetData(bool filled, bool animateFill, IUIContext uiContext)
        {
            mUiContext = uiContext;
            // A new repository is made on every call, and the previous one is not disposed here.
            // Dispose only releases the last one assigned.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
        
            // Setup the value bindings used to set the star state.
            mBindings.BindOnce(filled, animateFill, Helper.Alternate(Element.Color(Color), ColorActive, ColorInactive), IsProgressStarFilled());
            mBindings.BindOnce(filled, animateFill, Helper.Alternate(Element.Color(Star), StarActive, StarInactive), IsProgressStarFilled());
            mBindings.BindOnce(filled, animateFill, Element.Visible(Glow), IsProgressStarFilled());

            // The bindings above only show the earned state when no animation is wanted. Here the
            // glow, sound and tweens light the star after a half-second wait.
            if (animateFill)
            {
                // When we want to animate, wait briefly, then run the highlight and color animations together.
                mAnimations.TriggerImmediate().Wait(0.5f).Parallel(
                    c => c.Do(() => SoundManager.PlaySound("Sound/Effects/Basic_Aether_0000", Dalvevio.Unity.AudioController.AudioChannel.ChannelType.Effects)),
                    c => c.Do(() => Glow.Visible = true),
                    c => c.Tween(TweenHighlightEffectColorOn),
                    c => c.Tween(TweenHighlightEffectScaleOn),
                    c => c.Tween(TweenColorOn),
                    c => c.Tween(TweenStarColorOn));
            }

            // Bindings are initialized before animations so the starting colors are set before any
            // trigger can run a tween over them.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Set the data for this UI when it's still.
        /// </summary>
        /// <param name="starIndex"></param>
        /// <param name="activeStars"></param>
        /// <param name="starsVisible"></param>
        /// <param name="uiContext"></param>
        public void SetData(int starIndex, IObservableValue<int> activeStars, IObservableValue<bool> starsVisible, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mStarIndex = starIndex;
            // ColorActive, ColorInactive and StarInactive read mUiContext, so it must be assigned
            // before any binding or the state setter runs.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // Sets the starting look from the current count without animation. The index is
            // zero-based, so star 0 is lit once at least one star is active.
            mBindings.BindOnce(starIndex < activeStars.Value, SetActiveState);

            // Runs only for the star that crosses from unlit to lit. With starIndex 2 and a change
            // from 1 to 3 active stars, it fires because 2 < 3 and not 2 < 1. Stars 0 and 1 are
            // already lit and do not replay.
            mAnimations.TriggerOn(activeStars, (oldStars, newStars) => newStars > oldStars && starIndex < newStars && !(starIndex < oldStars)).Parallel(
                c => c.Do(() => SoundManager.PlaySound("Sound/Effects/Basic_Aether_0000", Dalvevio.Unity.AudioController.AudioChannel.ChannelType.Effects)),
                c => c.Tween(TweenHighlightEffectColorOn),
                c => c.Tween(TweenHighlightEffectScaleOn),
                c => c.Tween(TweenColorOn),
                c => c.Tween(TweenStarColorOn),
                c => c.Do(() => Glow.Visible = true));

            // Mirror of the gain trigger. It fires only for the star that goes from lit to unlit.
            // With starIndex 1 and a change from 3 to 1, it fires because 1 < 3 and not 1 < 1. It
            // plays the same tweens backward and hides the glow.
            mAnimations.TriggerOn(activeStars, (oldStars, newStars) => newStars < oldStars && starIndex < oldStars && !(starIndex < newStars)).Parallel(
                c => c.Do(() => SoundManager.PlaySound("Sound/UI/Select_Item_0000", Dalvevio.Unity.AudioController.AudioChannel.ChannelType.Effects)),
                c => c.Tween(TweenHighlightEffectColorOn, AnimationDirection.Backward),
                c => c.Tween(TweenHighlightEffectScaleOn, AnimationDirection.Backward),
                c => c.Tween(TweenColorOn, AnimationDirection.Backward),
                c => c.Tween(TweenStarColorOn, AnimationDirection.Backward),
                c => c.Do(() => Glow.Visible = false));

            // Fades the whole panel in or out over a quarter second whenever starsVisible changes.
            // For an instant change, use StarVisibleInstant.
            mAnimations.TriggerOn(starsVisible, b => b).Linear(Element.Alpha(ProgressStarPanel), 0, 1, 0.25f);
            mAnimations.TriggerOn(starsVisible, b => !b).Linear(Element.Alpha(ProgressStarPanel), 1, 0, 0.25f);

            // Same order as the other overload: set the static state first, then arm the triggers.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Set the active state of the UI.
        /// </summary>
        /// <param name="isActive">Whether the star is active or not.</param>
        private void SetActiveState(bool isActive)
        {
            // Applies the same color, star tint and glow rules as the bindings in the first
            // SetData, but directly and without animation.
            Helper.Alternate(Element.Color(Color), ColorActive, ColorInactive)(isActive);
            Helper.Alternate(Element.Color(Star), StarActive, StarInactive)(isActive);
            Element.Visible(Glow)(isActive);
        }

        /// <summary>
        /// Set the active state of the UI.
        /// </summary>
        /// <param name="activeStars">The active stars.</param>
        public void SetActiveState(int activeStars)
        {
            // Uses the index stored by the observable SetData overload. Before that overload runs,
            // mStarIndex is 0, so this acts as the first star.
            SetActiveState(mStarIndex < activeStars);
        }

        /// <summary>
        /// Flashes this star.
        /// </summary>
        public void FlashStar()
        {
            // Replays only the highlight tweens. The star's earned colors and glow are left as
            // they are.
            TweenHighlightEffectColorOn.Play(true);
            TweenHighlightEffectScaleOn.Play(true);
        }

        /// <summary>
        /// Creates the filled-predicate.
        /// </summary>
        /// <returns>The filled predicate.</returns>
        private static System.Func<bool, bool, bool> IsProgressStarFilled()
        {
            // Passes only when the star is filled and no fill animation is requested. With
            // animateFill true, the bindings leave the star in its unfilled look so the delayed
            // tweens can light it.
            return (f, a) => f && !a;
        }

        /// <summary>
        /// Display the star.
        /// </summary>
        /// <param name="starsVisible"></param>
        public void StarVisibleInstant(bool starsVisible) { ProgressStarPanel.Alpha = starsVisible ? 1 : 0; }
    }
}
