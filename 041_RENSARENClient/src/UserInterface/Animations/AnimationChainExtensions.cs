/*
 * Adds fluent steps to an animation chain. Each method builds one animator tied to the chain's
 * update dispatcher, appends it with chain.Add and returns it as a binding that callers can
 * extend. The steps run actions, log, wait, interpolate colors, numbers and vectors, fade alpha,
 * drive tweeners or wait for UI to hide. Variants that depend on context cast chain.Context to the
 * type they need and log an error when the cast fails; the old/new-value variants then fall back
 * to a new empty context so the step is still added. Parallel joins several sub-steps behind one
 * waiting animator.
 */
using System;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Logging;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Animations
{
	public static class AnimationChainExtensions
	{
		/// <summary>
		/// Integer interpolation that reaches the end value before t reaches 1 and never passes it.
		/// From 0 to 10: signedDiff is 11, so t=0.5 gives add (int)5.5=5; t=0.95 gives 10; t=1
		/// gives 11, which Min clamps to 10. From 10 to 0: signedDiff is -11, so t=0.5 truncates
		/// toward zero to -5, giving 5. When from equals to, sign and add are 0 and the result is
		/// from.
		/// </summary>
		private static int IntLerp(int from, int to, float t)
		{
			var diff = to - from;
			var sign = Math.Sign(diff);
			// Widening the span by one step gives every integer, the last included, an equal share
			// of t. Plain truncation would show the end value only at exactly t=1.
			var signedDiff = diff + sign;
			var add = (int) (signedDiff * t);
			var result = sign > 0
				             ? Math.Min(from + add, to)
				             : Math.Max(from + add, to);
			return result;
		}

		public static IAnimationBinding InfoLog(this IAnimationChain chain, string message, params object[] parameters)
		{
			// The lambda captures message and parameters, so the log is written when the animator
			// runs its function, not when the chain is built.
			var animator = new ExecuteFunctionAnimator(() => Logger.Info(message, parameters), chain.UpdateDispatcher);
			chain.Add(animator);
			return animator;
		}

		public static IAnimationBinding Do(this IAnimationChain chain, Action action)
		{
			var animator = new ExecuteFunctionAnimator(action, chain.UpdateDispatcher);
			chain.Add(animator);
			return animator;
		}

		public static IAnimationBinding Do<T>(this IAnimationChain chain, Action<T> action) where T : class
		{
			// A failed cast only logs. The step is still created and added either way.
			var context = chain.Context as T;
			if (context == null)
			{
				Logger.Error(
					"Animation binding doesn't have required context {0}. From {1}",
					typeof(T).Name,
					action);
			}
			var animator = new ExecuteFunctionAnimator<T>(action, chain.UpdateDispatcher);
			chain.Add(animator);
			return animator;
		}

		public static IAnimationBinding Wait(this IAnimationChain chain, float delay)
		{
			var animator = new WaitForSecondsAnimator(chain.UpdateDispatcher, delay);
			chain.Add(animator);
			return animator;
		}

		/// <summary>
		/// The function itself is handed to the animator, so the duration is not fixed when the
		/// chain is built.
		/// </summary>
		public static IAnimationBinding Wait(this IAnimationChain chain, Func<float> lazyTimeInSeconds)
		{
			var animator = new WaitForSecondsAnimator(chain.UpdateDispatcher, lazyTimeInSeconds);
			chain.Add(animator);
			return animator;
		}

		public static IAnimationBinding Wait<T>(this IAnimationChain chain, Func<T, float> lazyTimeInSeconds)
			where T : class
		{
			// If the context is not a T, variableChanged stays null, and the delay function is
			// later called with null.
			var variableChanged = chain.Context as T;
			if (variableChanged == null)
			{
				Logger.Error(
					"Animation binding doesn't have required context {0}. From {1}",
					typeof(T).Name,
					lazyTimeInSeconds);
			}

			var animator = new WaitForSecondsAnimator(chain.UpdateDispatcher, () => lazyTimeInSeconds(variableChanged));
			chain.Add(animator);
			return animator;
		}

		public static IAnimationBinding Linear(this IAnimationChain chain, Action<Color> setter, Color from, Color to, float timeInSeconds)
		{
			var animator = new FromToAnimator<Color>(chain.UpdateDispatcher, setter, from, to, timeInSeconds, Color.Lerp);
			chain.Add(animator);
			return animator;
		}

		public static IAnimationBinding Linear(this IAnimationChain chain, Action<Color> setter, Func<Color> from, Func<Color> to, float timeInSeconds)
		{
			var animator = new FromToAnimator<Color>(chain.UpdateDispatcher, setter, from, to, timeInSeconds, Color.Lerp);
			chain.Add(animator); 
			return animator;
		}

		public static IAnimationBinding Linear<T>(this IAnimationChain chain, Action<Color> setter, Func<T, T, Color> from, Func<T, T, Color> to, float timeInSeconds)
		{
			// Without a matching context, a freshly built VariableChangedContext<T> stands in so
			// the endpoint lambdas still have something to read.
			var variableChanged = chain.Context as VariableChangedContext<T>;
			if (variableChanged == null)
			{
				Logger.Error(
					"Animation binding doesn't have required context. From {0}",
					setter);
				variableChanged = new VariableChangedContext<T>();
			}
			// The endpoints are lambdas over the context's OldValue and NewValue. They read the
			// fields whenever the animator calls them, not at build time.
			var animator = new FromToAnimator<Color>(chain.UpdateDispatcher, setter, () => from(variableChanged.OldValue, variableChanged.NewValue), () => to(variableChanged.OldValue, variableChanged.NewValue), timeInSeconds, Color.Lerp);
			chain.Add(animator);
			return animator;
		}

		/// <summary>
		/// Changing value of string in linear dependenc of integer variable.
		/// </summary>
		public static IAnimationBinding Linear(this IAnimationChain chain, Action<string> setter,
			float timeInSeconds, Func<int, string> converter)
		{
			// This overload needs an int value-change context. Its old and new values become the
			// start and end of the count.
			var variableChanged = chain.Context as VariableChangedContext<int>;
			if (variableChanged == null)
			{
				Logger.Error(
					"Animation binding doesn't have required context. From {0}",
					converter);
				variableChanged = new VariableChangedContext<int>();
			}
			// Each interpolated int goes through converter before setter, so the text shows whole
			// numbers stepping from the old value to the new value.
			var animator = new FromToAnimator<int>(chain.UpdateDispatcher, v => setter(converter(v)), variableChanged.GetOldValue, variableChanged.GetNewValue, timeInSeconds, IntLerp);
			chain.Add(animator); 
			return animator;
		}

		public static IAnimationBinding Linear<T>(this IAnimationChain chain, Action<string> setter, Func<T, T, int> from, Func<T, T, int> to, float timeInSeconds, Func<int, string> converter)
		{
			var variableChanged = chain.Context as VariableChangedContext<T>;
			if (variableChanged == null)
			{
				Logger.Error(
					"Animation binding doesn't have required context. From {0}",
					setter);
				variableChanged = new VariableChangedContext<T>();
			}
			// Same as the Color variant, but the endpoints are ints derived from the old and new T
			// values, and they are stepped with IntLerp and converted to text.
			var animator = new FromToAnimator<int>(chain.UpdateDispatcher, v => setter(converter(v)), () => from(variableChanged.OldValue, variableChanged.NewValue), () => to(variableChanged.OldValue, variableChanged.NewValue), timeInSeconds, IntLerp);
			chain.Add(animator);
			return animator;
		}

		public static IAnimationBinding Linear(this IAnimationChain chain, Action<float> setter, float timeInSeconds, Func<float, float> converter)
		{
			// This uses an int context even though the setter takes floats. The lambdas below
			// widen the int values to float.
			var variableChanged = chain.Context as VariableChangedContext<int>;
			if (variableChanged == null)
			{
				Logger.Error(
					"Animation binding doesn't have required context. From {0}",
					converter);
				variableChanged = new VariableChangedContext<int>();
			}
			var animator = new FromToAnimator<float>(chain.UpdateDispatcher, v => setter(converter(v)),
				() => variableChanged.GetOldValue(), () => variableChanged.GetNewValue(), timeInSeconds, Mathf.Lerp);
			chain.Add(animator);
			return animator;
		}

		public static IAnimationBinding Linear(this IAnimationChain chain, Action<Vector3> setter, Vector3 from, Vector3 to, float timeInSeconds)
		{
			// Fixed endpoints, interpolated with Vector3.Lerp.
			var animator = new FromToAnimator<Vector3>(chain.UpdateDispatcher, setter, from, to, timeInSeconds, Vector3.Lerp);
			chain.Add(animator); 
			return animator;
		}

		public static IAnimationBinding Linear(this IAnimationChain chain, Action<float> setter, float from, float to, float timeInSeconds)
		{
			var animator = new FromToAnimator<float>(chain.UpdateDispatcher, setter, from, to, timeInSeconds, Mathf.Lerp);
			chain.Add(animator);
			return animator;
		}

		/// <summary>
		/// Changing floats in linear dependenc of some variable.
		/// </summary>
		public static IAnimationBinding Linear<T>(this IAnimationChain chain, Action<float> setter, Func<T, T, float> from, Func<T, T, float> to, float timeInSeconds)
		{
			var variableChanged = chain.Context as VariableChangedContext<T>;
			if (variableChanged == null)
			{
				Logger.Error(
					"Animation binding doesn't have required context. From {0}",
					setter);
				variableChanged = new VariableChangedContext<T>();
			}
			var animator = new FromToAnimator<float>(chain.UpdateDispatcher, setter, () => from(variableChanged.OldValue, variableChanged.NewValue), () => to(variableChanged.OldValue, variableChanged.NewValue), timeInSeconds, Mathf.Lerp);
			chain.Add(animator);
			return animator;
		}

		/// <summary>
		/// On every update, both endpoints are rebuilt from the element's current color through
		/// ColorExtensions.Alpha. The step does nothing while element is null.
		/// </summary>
		public static IAnimationBinding Alpha(this IAnimationChain chain, ILogicColoredElement element, float from, float to, float timeInSeconds)
		{
			var animator = new RelativeTimeAnimator(timeInSeconds, t =>
			{
				if (element != null) element.Color = Color.Lerp(ColorExtensions.Alpha(element.Color, from), ColorExtensions.Alpha(element.Color, to), t);
			}, chain.UpdateDispatcher);
			chain.Add(animator);
			return animator;
		}

		/// <summary>
		/// Every factory receives this same chain. Their steps are therefore added to it ahead of
		/// the waiting animator, which is appended last.
		/// </summary>
		public static IAnimationBinding Parallel(this IAnimationChain chain, params Func<IAnimationChain, IAnimationBinding>[] parallels)
		{
			var waitForAnimation = new WaitForFinishAnimator(chain.UpdateDispatcher);
			foreach (var parallel in parallels)
			{
				var binding = parallel(chain);
				// This registers the finish callback from the waiting animator on each
				// sub-binding, so the waiting animator can track when each one finishes.
				binding.Do(waitForAnimation.WaitForAnimationFinish());
			}
			chain.Add(waitForAnimation);
			return waitForAnimation;
		}

		public static IAnimationBinding Tween(this IAnimationChain chain, ILogicTweener tween,
			AnimationDirection desiredDirection)
		{
			// The tweener is wrapped in a lambda to fit the getter form that TweenerAnimator
			// takes.
			var animator = new TweenerAnimator(() => tween, chain.UpdateDispatcher, desiredDirection);
			chain.Add(animator);
			return animator;
		}

		public static IAnimationBinding Tween(this IAnimationChain chain, ILogicTweener tween)
		{
			// A null direction is passed when the caller gives none.
			var animator = new TweenerAnimator(() => tween, chain.UpdateDispatcher, null);
			chain.Add(animator);
			return animator;
		}

		public static IAnimationBinding Tween<T>(this IAnimationChain chain, Func<T, ILogicTweener> getTween)
			where T : class
		{
			var variableChanged = chain.Context as T;
			if (variableChanged == null)
			{
				Logger.Error(
					"Tween binding doesn't have required context. From {0}",
					getTween);
				variableChanged = null;
			}
			// The getter is called with the cast context, or with null when the context did not
			// match.
			var animator = new TweenerAnimator(() => getTween(variableChanged), chain.UpdateDispatcher, null);
			chain.Add(animator);
			return animator;
		}

		public static IAnimationBinding WaitForHidden(this IAnimationChain chain, params IUserInterfaceBase[] uis)
		{
			// The UI array is handed over as given.
			var animator = new WaitForHiddenAnimator(chain.UpdateDispatcher, uis);
			chain.Add(animator);
			return animator;
		}
	}
}
