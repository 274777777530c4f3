/*
 * Starts an animation whenever an observed achievement value changes and a predicate accepts the
 * new value. The direction comes from a supplied function and defaults to Forward. Nothing is
 * observed until Initialize subscribes to ValueChanged, and Dispose removes that handler again.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;

namespace RENSAREN.Client.UserInterface.Animations
{
    public class StartAnimationOnChangeBindingIAchievmenetViewModel : IBinding
    {
        private readonly IAnimationBinding mAnimation;
        private readonly IObservableValue<IAchievementViewModel> mValue;
        private readonly Predicate<IAchievementViewModel> mCondition;
        private readonly Func<IAchievementViewModel, AnimationDirection> mGetDirection; 

        /// <summary>
        /// Delegates to the full constructor with a direction function that ignores the value and
        /// returns Forward.
        /// </summary>
        public StartAnimationOnChangeBindingIAchievmenetViewModel(IAnimationBinding animation, IObservableValue<IAchievementViewModel> value, Predicate<IAchievementViewModel> condition)
            : this(animation, value, condition, _ => AnimationDirection.Forward)
        {
        }

        public StartAnimationOnChangeBindingIAchievmenetViewModel(IAnimationBinding animation, 
            IObservableValue<IAchievementViewModel> value, Predicate<IAchievementViewModel> condition, 
            Func<IAchievementViewModel, AnimationDirection> getDirection)
        {
            mGetDirection = getDirection;
            mAnimation = animation;
            mValue = value;
            mCondition = condition;
        }

        public void Dispose()
        {
            mValue.ValueChanged -= OnValueChanged;
        }

        public void Initialize()
        {
            mValue.ValueChanged += OnValueChanged;
        }

        /// <summary>
        /// Runs on every change. When the predicate rejects the value, nothing happens. When it
        /// accepts, the direction is computed from that same value.
        /// </summary>
        private void OnValueChanged(IAchievementViewModel value)
        {
            if (mCondition(value))
                mAnimation.Start(mGetDirection(value));
        }
    }
}
