/*
 * Builds AnimationTransition objects that share one state factory and differ only in their first
 * state: CreateAnimationTransition begins with a TransitionStartState,
 * CreateDefaultStateTransition with a DefaultTransitionStartState. Each call creates a fresh start
 * state, so two transitions never share a state object. The setter, done action and interruptable
 * flag are passed through unchanged.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using System;
		using Interfaces.Animation;

		public class AnimationTransitionFactory : IAnimationTransitionFactory
		{
			private readonly ITransitionStateFactory mStateFactory;

			public AnimationTransitionFactory (ITransitionStateFactory stateFactory)
			{
				mStateFactory = stateFactory;
			}

			public IAnimationTransition CreateAnimationTransition (IAnimationParameterSetter parameterSetter,
			                                                       Action onDone, bool isInterruptable)
			{
				return new AnimationTransition (parameterSetter, new TransitionStartState (mStateFactory), onDone,
				                                isInterruptable);
			}

			public IAnimationTransition CreateDefaultStateTransition (IAnimationParameterSetter parameterSetter,
			                                                          Action onDone, bool isInterruptable)
			{
				return new AnimationTransition (parameterSetter, new DefaultTransitionStartState (mStateFactory), onDone,
				                                isInterruptable);
			}
		}
}
