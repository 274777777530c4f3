/*
 * Starts an animation when the observed ISpawnSelectionViewModel changes to one that passes the
 * predicate, forward by default or in a direction from a callback. It sets no context and keeps no
 * previous value. Initialize subscribes and Dispose unsubscribes.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.UserInterface.Animations
{
	public class StartAnimationOnChangeBindingSpawnSelectionViewModel : IBinding
	{
		private readonly IAnimationBinding mAnimation;
		private readonly IObservableValue<ISpawnSelectionViewModel> mValue;
		private readonly Predicate<ISpawnSelectionViewModel> mCondition;
		/// <summary>
		/// Picks the direction from the new view model; the three-argument constructor always
		/// returns Forward.
		/// </summary>
		private readonly Func<ISpawnSelectionViewModel, AnimationDirection> mGetDirection;

		public StartAnimationOnChangeBindingSpawnSelectionViewModel(IAnimationBinding animation, IObservableValue<ISpawnSelectionViewModel> value, Predicate<ISpawnSelectionViewModel> condition) 
			: this(animation, value, condition, v=>AnimationDirection.Forward)
		{
		}

		public StartAnimationOnChangeBindingSpawnSelectionViewModel(IAnimationBinding animation, IObservableValue<ISpawnSelectionViewModel> value, Predicate<ISpawnSelectionViewModel> condition, Func<ISpawnSelectionViewModel, AnimationDirection> getDirection)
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

		private void OnValueChanged(ISpawnSelectionViewModel value)
		{
			// The predicate sees each raised value as is, and every passing one calls Start again,
			// even while the animation is still running.
			if (mCondition(value)) 
			mAnimation.Start(mGetDirection(value));
		}
	}
}
