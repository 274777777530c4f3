/*
 * Builds UI animations and sounds that react to observable value changes, to panels being shown or
 * hidden, or that run once, and keeps every animator and binding it creates so they can be
 * initialized and disposed together. Most factory methods create an animator on the shared update
 * dispatcher, wrap it in a binding that starts it when a predicate on the observed value holds,
 * record both in the two lists and return the animator as a chain for the caller to extend.
 * Conditions that compare the old and new value become one-argument predicates through a closure
 * that remembers the last value seen. Callers build their chains first, call Initialize to
 * activate the bindings, and call Dispose to tear everything down.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Animations.StateAnimations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;
using Dalvevio.Core.Compatibility.Functional;

namespace RENSAREN.Client.UserInterface.Animations
{
    public class AnimationRepository : IDisposable
    {
        /// <summary>
        /// Handed to every animator this class constructs; the repository does not use it itself.
        /// </summary>
        private readonly IUpdateDispatcher mUpdateDispatcher;
        /// <summary>
        /// Animators owned by the repository; Dispose disposes and clears them before the bindings.
        /// </summary>
        private readonly List<IAnimationBinding> mAnimations = new List<IAnimationBinding>();
        /// <summary>
        /// Bindings owned by the repository; Initialize walks this list, so only bindings added
        /// before that call are initialized by it.
        /// </summary>
        private readonly List<IBinding> mBindings = new List<IBinding>();


        public AnimationRepository(IUpdateDispatcher updateDispatcher)
        {
            mUpdateDispatcher = updateDispatcher;
        }

        /// <summary>
        /// The button animations are recorded only as a binding, not as an animator, so Initialize
        /// and Dispose reach them through the binding list; this repository is passed in as well.
        /// </summary>
        public IButtonStateAnimations Button(ILogicElement element, BindingRepository bindings)
        {
            var animation = new ButtonStateAnimations(element, this, bindings);
            mBindings.Add(animation);
            return animation;
        }

        public IButtonStateAnimations Button(ILogicRadioButton element, BindingRepository bindings)
        {
            var animation = new ButtonStateAnimations(element, this, bindings);
            mBindings.Add(animation);
            return animation;
        }

        /// <summary>
        /// Recorded only as an animator with no binding, so nothing starts it automatically; the
        /// caller must start the returned chain itself.
        /// </summary>
        public ManualAnimationChain CreateManual()
        {
            var animator = new ManualAnimationChain(mUpdateDispatcher);
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// The sound plays whenever the binding finds the predicate true; the action ignores the
        /// value it receives.
        /// </summary>
        public void PlaySoundIf(IObservableValue<bool> observable, Predicate<bool> condition, string sound)
        {
            // play sound using default sound channel
            mBindings.Add(new ConditionSatisfiedBinding<bool>(observable, condition, v => SoundManager.PlaySound(sound, AudioChannel.ChannelType.Effects)));
        }

        /// <summary>
        /// The previous value starts as the observable's value when this method is called, not when
        /// the binding is initialized. Example with condition (old, new) =&gt; new &gt; old and a
        /// start value of 0.5: a change to 0.8 gives condition(0.5, 0.8) = true and the sound
        /// plays; a later change to 0.6 gives condition(0.8, 0.6) = false.
        /// </summary>
        public void PlaySoundIf(IObservableValue<float> observable, Func<float, float, bool> condition, string sound)
        {
            float oldValue = observable.Value;

            // oldValue is updated whether or not the condition held, so each comparison is against
            // the last value the predicate saw, not the last value that played a sound.
            Predicate<float> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            // play sound using default sound channel
            mBindings.Add(new ConditionSatisfiedBinding<float>(observable, conditionWrapper,
                                                               v => SoundManager.PlaySound(sound, AudioChannel.ChannelType.Effects)));
        }

        /// <summary>
        /// The returned chain has no steps yet; whatever the caller appends runs when a change
        /// satisfies the predicate.
        /// </summary>
        public IAnimationChain TriggerOn(IObservableValue<string> observable, Predicate<string> condition)
        {
            var animator = new StartChainAnimator(mUpdateDispatcher);
            mBindings.Add(new StartAnimationOnChangeBindingString(animator, observable, condition));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Same pattern as the string overload, with a binding typed for achievement view models.
        /// </summary>
        public IAnimationChain TriggerOn(IObservableValue<IAchievementViewModel> observable, Predicate<IAchievementViewModel> condition)
        {
            var animator = new StartChainAnimator(mUpdateDispatcher);
            mBindings.Add(new StartAnimationOnChangeBindingIAchievmenetViewModel(animator, observable, condition));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Same pattern as the string overload, with a binding typed for spawn selection view
        /// models.
        /// </summary>
        public IAnimationChain TriggerOn(IObservableValue<ISpawnSelectionViewModel> observable, Predicate<ISpawnSelectionViewModel> condition)
        {
            var animator = new StartChainAnimator(mUpdateDispatcher);
            mBindings.Add(new StartAnimationOnChangeBindingSpawnSelectionViewModel(animator, observable, condition));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// The predicate is always true, so every change the binding reports starts the chain.
        /// </summary>
        public IAnimationChain TriggerOn(IObservableValue<bool> observable)
        {
            return TriggerOn(observable, (v) => true);
        }

        /// <summary>
        /// Differs from TriggerImmediateAndOn only in the false flag passed to the binding.
        /// </summary>
        public IAnimationChain TriggerOn(IObservableValue<bool> observable, Predicate<bool> condition)
        {
            var animator = new StartChainAnimator(mUpdateDispatcher);
            mBindings.Add(new StartAnimationOnChangeBindingBool(animator, observable, condition, false));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Every change starts the chain; getAnimationDirection maps the new bool to the direction
        /// the chain runs in.
        /// </summary>
        public IAnimationChain TriggerOn(IObservableValue<bool> observable, Func<bool, AnimationDirection> getAnimationDirection)
        {
            var animator = new StartChainAnimator(mUpdateDispatcher);
            mBindings.Add(new StartAnimationOnChangeBindingBool(animator, observable, _ => true, getAnimationDirection));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Same as the predicate overload of TriggerOn except that the binding receives true as its
        /// last argument.
        /// </summary>
        public IAnimationChain TriggerImmediateAndOn(IObservableValue<bool> observable, Predicate<bool> condition)
        {
            var animator = new StartChainAnimator(mUpdateDispatcher);
            mBindings.Add(new StartAnimationOnChangeBindingBool(animator, observable, condition, true));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Turns the old/new comparison into a predicate with a remembered previous value and hands
        /// it to the Predicate&lt;int&gt; overload, which does the registering.
        /// </summary>
        public IAnimationChain TriggerOn(IObservableValue<int> observable, Func<int, int, bool> condition)
        {
            int oldValue = observable.Value;

            Predicate<int> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };
            return TriggerOn(observable, conditionWrapper);
        }

        /// <summary>
        /// Same wrapping as the int version, delegating to the Predicate&lt;AetherValue&gt;
        /// overload.
        /// </summary>
        public IAnimationChain TriggerOn(IObservableValue<AetherValue> observable, Func<AetherValue, AetherValue, bool> condition)
        {
            AetherValue oldValue = observable.Value;

            Predicate<AetherValue> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };
            return TriggerOn(observable, conditionWrapper);
        }

        /// <summary>
        /// Both the binding and the animator are registered here, so the two-argument overload adds
        /// nothing to the lists itself.
        /// </summary>
        public IAnimationChain TriggerOn(IObservableValue<AetherValue> observable, Predicate<AetherValue> condition)
        {
            var animator = new StartChainAnimator(mUpdateDispatcher);
            mBindings.Add(new StartAnimationOnChangeBindingAetherValue(animator, observable, condition));
            mAnimations.Add(animator);
            return animator;
        }

        public IAnimationChain TriggerOn(IObservableValue<int> observable, Predicate<int> condition)
        {
            var animator = new StartChainAnimator(mUpdateDispatcher);
            mBindings.Add(new StartAnimationOnChangeBindingInt(animator, observable, condition));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Uses a manual chain started forward by a one-time binding; the chain does not start
        /// until that binding runs its action.
        /// </summary>
        public IAnimationChain TriggerImmediate()
        {
            var animator = new ManualAnimationChain(mUpdateDispatcher);
            mBindings.Add(new OneTimeBinding(() => animator.Start(AnimationDirection.Forward)));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Unlike the other factories, the binding here is a start/stop binding, and the colour is
        /// driven by a wave rather than a straight blend.
        /// </summary>
        public IAnimationChain Wave(IObservableValue<float> observable, Func<float, float, bool> condition,
                                  Action<Color> setter, Func<Color> from, Func<Color> to,
                                  float timeInSeconds, float waveCount, float offsetPerWave)
        {
            // Captured at registration; the first comparison uses this value even if the
            // observable changes before the binding is initialized.
            float oldValue = observable.Value;

            Predicate<float> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            Action<float> setterWrapper = (v)
                =>
                {
                    // t = |sin(v·π·waveCount + offsetPerWave·π)|, so t stays in 0..1 and each
                    // half-period of the sine is one pulse. Example with waveCount 2 and
                    // offsetPerWave 0: v = 0, 0.25, 0.5, 0.75, 1 gives t = 0, 1, 0, 1, 0, i.e. two
                    // full swings from the from colour to the to colour and back.
                    var t = Mathf.Abs(Mathf.Sin(v*Mathf.PI*waveCount + offsetPerWave*Mathf.PI));
                    // from() and to() are called on every update, so colours that change while the
                    // animation runs are picked up.
                    var c = Color.Lerp(from(), to(), t);
                    setter(c);
                };

            // The extra callback, when the animator invokes it, sets the colour back to the
            // current from() value.
            var animator = new RelativeTimeAnimator(timeInSeconds, setterWrapper, mUpdateDispatcher, () => setter(from()));

            mBindings.Add(new StartStopAnimationOnConditionBindingFloat(animator, observable, conditionWrapper));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Blends a float from from to to over timeInSeconds with Mathf.Lerp, which clamps its
        /// factor to 0..1, so the setter never receives a value outside the two ends.
        /// </summary>
        public IAnimationChain Linear(IObservableValue<int> observable, Func<int, int, bool> condition, Action<float> setter, float from, float to, float timeInSeconds)
        {
            int oldValue = observable.Value;

            Predicate<int> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            // The from and to values are fixed when the method is called, unlike Wave, which reads
            // its colours through functions.
            var animator = new FromToAnimator<float>(mUpdateDispatcher, setter, from, to, timeInSeconds, Mathf.Lerp);
            mBindings.Add(new StartAnimationOnChangeBindingInt(animator, observable, conditionWrapper));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Same as the int version, watching a float.
        /// </summary>
        public IAnimationChain Linear(IObservableValue<float> observable, Func<float, float, bool> condition, Action<float> setter, float from, float to, float timeInSeconds)
        {
            float oldValue = observable.Value;

            Predicate<float> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            var animator = new FromToAnimator<float>(mUpdateDispatcher, setter, from, to, timeInSeconds, Mathf.Lerp);
            mBindings.Add(new StartAnimationOnChangeBindingFloat(animator, observable, conditionWrapper));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Same as the int version; false is passed as the binding's last flag, as in the plain
        /// bool TriggerOn.
        /// </summary>
        public IAnimationChain Linear(IObservableValue<bool> observable, Func<bool, bool, bool> condition, Action<float> setter, float from, float to, float timeInSeconds)
        {
            bool oldValue = observable.Value;

            Predicate<bool> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            var animator = new FromToAnimator<float>(mUpdateDispatcher, setter, from, to, timeInSeconds, Mathf.Lerp);
            mBindings.Add(new StartAnimationOnChangeBindingBool(animator, observable, conditionWrapper, false));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Same as the int version, watching an AetherValue.
        /// </summary>
        public IAnimationChain Linear(IObservableValue<AetherValue> observable, Func<AetherValue, AetherValue, bool> condition, Action<float> setter, float from, float to, float timeInSeconds)
        {
            AetherValue oldValue = observable.Value;

            Predicate<AetherValue> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            var animator = new FromToAnimator<float>(mUpdateDispatcher, setter, from, to, timeInSeconds, Mathf.Lerp);
            mBindings.Add(new StartAnimationOnChangeBindingAetherValue(animator, observable, conditionWrapper));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Same as the int version, watching a string.
        /// </summary>
        public IAnimationChain Linear(IObservableValue<string> observable, Func<string, string, bool> condition, Action<float> setter, float from, float to, float timeInSeconds)
        {
            string oldValue = observable.Value;

            Predicate<string> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            var animator = new FromToAnimator<float>(mUpdateDispatcher, setter, from, to, timeInSeconds, Mathf.Lerp);
            mBindings.Add(new StartAnimationOnChangeBindingString(animator, observable, conditionWrapper));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Every change starts the animation; converter chooses the direction, true giving Forward
        /// and false giving Backward, instead of deciding whether to start at all.
        /// </summary>
        public IAnimationChain DirectionalLinear(IObservableValue<string> observable, Func<string, bool> converter, Action<Color> setter, Color from, Color to, float timeInSeconds)
        {
            var animator = new FromToAnimator<Color>(mUpdateDispatcher, setter, from, to, timeInSeconds, Color.Lerp);
            mBindings.Add(new StartAnimationOnChangeBindingString(animator, observable, v1 => true, (v) => converter(v) ? AnimationDirection.Forward : AnimationDirection.Backward));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Colour variant of the string Linear: Color.Lerp blends between the two fixed colours and
        /// clamps its factor like Mathf.Lerp.
        /// </summary>
        public IAnimationChain Linear(IObservableValue<string> observable, Func<string, string, bool> condition, Action<Color> setter, Color from, Color to, float timeInSeconds)
        {
            string oldValue = observable.Value;

            Predicate<string> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            var animator = new FromToAnimator<Color>(mUpdateDispatcher, setter, from, to, timeInSeconds, Color.Lerp);
            mBindings.Add(new StartAnimationOnChangeBindingString(animator, observable, conditionWrapper));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Colour variant watching an int.
        /// </summary>
        public IAnimationChain Linear(IObservableValue<int> observable, Func<int, int, bool> condition, Action<Color> setter, Color from, Color to, float timeInSeconds)
        {
            int oldValue = observable.Value;

            Predicate<int> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            var animator = new FromToAnimator<Color>(mUpdateDispatcher, setter, from, to, timeInSeconds, Color.Lerp);
            mBindings.Add(new StartAnimationOnChangeBindingInt(animator, observable, conditionWrapper));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Colour variant watching a float.
        /// </summary>
        public IAnimationChain Linear(IObservableValue<float> observable, Func<float, float, bool> condition, Action<Color> setter, Color from, Color to, float timeInSeconds)
        {
            float oldValue = observable.Value;

            Predicate<float> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            var animator = new FromToAnimator<Color>(mUpdateDispatcher, setter, from, to, timeInSeconds, Color.Lerp);
            mBindings.Add(new StartAnimationOnChangeBindingFloat(animator, observable, conditionWrapper));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Colour variant watching an AetherValue.
        /// </summary>
        public IAnimationChain Linear(IObservableValue<AetherValue> observable, Func<AetherValue, AetherValue, bool> condition, Action<Color> setter, Color from, Color to, float timeInSeconds)
        {
            AetherValue oldValue = observable.Value;

            Predicate<AetherValue> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            var animator = new FromToAnimator<Color>(mUpdateDispatcher, setter, from, to, timeInSeconds, Color.Lerp);
            mBindings.Add(new StartAnimationOnChangeBindingAetherValue(animator, observable, conditionWrapper));
            mAnimations.Add(animator);
            return animator;
        }

        /// <summary>
        /// Colour variant watching a bool, with false as the binding's last flag.
        /// </summary>
        public IAnimationChain Linear(IObservableValue<bool> observable, Func<bool, bool, bool> condition, Action<Color> setter, Color from, Color to, float timeInSeconds)
        {
            bool oldValue = observable.Value;

            Predicate<bool> conditionWrapper = (v) =>
                {
                    var result = condition(oldValue, v);
                    oldValue = v;
                    return result;
                };

            var animator = new FromToAnimator<Color>(mUpdateDispatcher, setter, from, to, timeInSeconds, Color.Lerp);
            mBindings.Add(new StartAnimationOnChangeBindingBool(animator, observable, conditionWrapper, false));
            mAnimations.Add(animator);
            return animator;
        }


        /// <summary>
        /// The returned chain runs each time the panel's show event reaches the binding; callers
        /// append the steps.
        /// </summary>
        public IAnimationChain OnShow(AParsedUserInterfaceBase ui)
        {
            var animator = new StartChainAnimator(mUpdateDispatcher);
            var binding = new StartAnimationOnPanelShowBinding(ui, animator);
            Register(animator, binding);
            return animator;
        }

        /// <summary>
        /// Shared by OnShow and OnHide; despite its parameter name, it also registers the hide
        /// binding.
        /// </summary>
        void Register(IAnimationBinding animator, IBinding startAnimationOnPanelShowBinding)
        {
            mBindings.Add(startAnimationOnPanelShowBinding);
            mAnimations.Add(animator);
        }

        /// <summary>
        /// Mirrors OnShow with a binding on the panel's hide event.
        /// </summary>
        public IAnimationChain OnHide(AParsedUserInterfaceBase ui)
        {
            var animator = new StartChainAnimator(mUpdateDispatcher);
            var binding = new StartAnimationOnPanelHideBinding(ui, animator);
            Register(animator, binding);
            return animator;
        }

        /// <summary>
        /// Must run after all chains are set up so that each registered binding starts listening.
        /// </summary>
        public void Initialize()
        {
            foreach (var binding in mBindings)
                binding.Initialize();
        }

        /// <summary>
        /// Animators are disposed before the bindings that start them. Both lists are cleared, so a
        /// second Dispose or a later Initialize finds nothing to act on.
        /// </summary>
        public void Dispose()
        {
            mAnimations.Apply(animation => animation.Dispose());
            mAnimations.Clear();
            mBindings.Apply(binding => binding.Dispose());
            mBindings.Clear();
        }

        /// <summary>
        /// Empty clip names mean no sound step is added, and the zero waits of the next overload
        /// mean no wait steps.
        /// </summary>
        public void BindBasicShowHideAnimation(ILogicTweener introTween, ILogicTweener outroTween, AParsedUserInterfaceBase panel)
        {
            this.BindBasicShowHideAnimation(String.Empty, String.Empty, introTween, outroTween, panel);
        }

        public void BindBasicShowHideAnimation(String audioClipShow, String audioClipHide, ILogicTweener introTween,
                                               ILogicTweener outroTween, AParsedUserInterfaceBase panel)
        {
            // Passes zero waits, so neither chain gets a Wait step.
            this.BindBasicShowHideAnimation(audioClipShow, audioClipHide, introTween, 0, outroTween, 0, panel);
        }

        public void BindBasicShowHideAnimation(ILogicTweener introTween, float introWait, ILogicTweener outroTween,
                                               float outroWait, AParsedUserInterfaceBase panel)
        {
            // Passes empty clip names, so neither chain gets a sound step.
            this.BindBasicShowHideAnimation(String.Empty, String.Empty, introTween, introWait, outroTween, outroWait, panel);
        }

        public void BindBasicShowHideAnimation(String audioClipShow, String audioClipHide, ILogicTweener introTween,
                                               float introWait,
                                               ILogicTweener outroTween, float outroWait, AParsedUserInterfaceBase panel)
        {
            // Both sounds default to separate mixers on the Effects channel.
            this.BindBasicShowHideAnimation(audioClipShow, new AudioMixer(AudioChannel.ChannelType.Effects),
                                            audioClipHide, new AudioMixer(AudioChannel.ChannelType.Effects),
                                            introTween, introWait, outroTween, outroWait, panel);
        }

        /// <summary>
        /// Builds two chains on the panel: show runs an optional wait, an optional sound, the intro
        /// tween, a bounds update and ShowFinished; hide runs an optional wait, an optional sound,
        /// the outro tween and HideFinished, with no bounds update.
        /// </summary>
        public void BindBasicShowHideAnimation(String audioClipShow, AudioMixer introMixer, String audioClipHide, AudioMixer outroMixer,
                                               ILogicTweener introTween, float introWait,
                                               ILogicTweener outroTween, float outroWait, AParsedUserInterfaceBase panel)
        {
            // Each optional step reassigns show to the chain returned by Wait or Do, so later
            // steps are appended after it.
            var show = this.OnShow(panel);
            // Only a positive wait adds a step; zero or negative waits are skipped.
            if (introWait > 0) 
                show = show.Wait(introWait);
            // A null or empty clip name skips the sound step.
            if (!String.IsNullOrEmpty(audioClipShow))
                show = show.Do(() => SoundManager.PlaySound(audioClipShow, introMixer));
            // The bounds update follows the intro tween and comes before ShowFinished, so the
            // panel reports itself shown only after its bounds are refreshed.
            show.Tween(introTween).Do(() => UpdateBoundsForShowHide(panel)).Do(panel.ShowFinished);


            var hide = this.OnHide(panel);
            if (outroWait > 0)
                hide = hide.Wait(outroWait);
            if (!String.IsNullOrEmpty(audioClipHide))
                hide = hide.Do(() => SoundManager.PlaySound(audioClipHide, outroMixer));
            // The outro tween and then HideFinished.
            hide.Tween(outroTween).Do(panel.HideFinished);
        }

        /// <summary>
        /// Does nothing for panels without a draggable panel. Otherwise it refreshes the bounds and
        /// passes a callback that sets the drag amount to (0, 0) with false as the flag.
        /// </summary>
        private static void UpdateBoundsForShowHide(AParsedUserInterfaceBase panel)
        {
            if (panel.Panel.DraggablePanel != null)
                panel.Panel.DraggablePanel.UpdateBounds(() => panel.Panel.DraggablePanel.SetDragAmount(0, 0, false));
        }
    }
}
