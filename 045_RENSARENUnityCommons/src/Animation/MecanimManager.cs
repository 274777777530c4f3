/*
 * Caches animation parameters by name, holds the one transition that is running and forwards
 * look-at targets to the body animator. Update advances the parameters, then the body animator,
 * then the transition, all with the same delta. A new transition force-stops the running one
 * before it starts. NoTransition fills the slot until a transition first plays.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using System;
		using System.Collections.Generic;
		using System.Diagnostics;
		using Dalvevio.Core.Compatibility.Functional;
		using Interfaces.Animation;
		using Interfaces.Animation.Parameter;
		using Interfaces.Visualization.Animation;
		using Core.Compability.Logging;

		public class MecanimManager : IMecanimManager
		{
			private readonly IAnimationParameterFactory mParameterFactory;
			private readonly IBodyAnimationTransition mBodyAnimator;
			private readonly IAnimationUtilities mUtilities;

			readonly Dictionary<String, IAnimationParameter> mParameters =
				new Dictionary<string, IAnimationParameter> ();

			private IAnimationTransition mCurrentTransition = new NoTransition ();

			public MecanimManager (IAnimationParameterFactory parameterFactory,
			                       IAnimationTransitionFactory transitionFactory,
			                       IBodyAnimationTransition bodyAnimator,
			                       IAnimationUtilities utilities)
			{
				mParameterFactory = parameterFactory;
				TransitionFactory = transitionFactory;
				mBodyAnimator = bodyAnimator;
				mUtilities = utilities;
			}

			public IAnimationTransitionFactory TransitionFactory { get; private set; }

			/// <summary>
			/// Conditional on VERBOSE, so calls to this method, argument evaluation included, are
			/// dropped from builds that do not define that symbol.
			/// </summary>
			[Conditional ("VERBOSE")]
			static void LogWarning (string message, params object[] parameters)
			{
				Logger.Warning (String.Format ("MecanimManager.cs:{0}", message), parameters);
			}

			public IEnumerable<string> AnimationParameters
			{
				get { return mParameters.Keys; }
			}

			public IAnimationParameter this [string name]
			{
				get
				{
					// A parameter is created on its first lookup and reused afterwards, so
					// AnimationParameters lists only the names requested so far.
					if (!mParameters.ContainsKey (name))
						mParameters[name] =
							mParameterFactory.Create (name);
					return mParameters[name];
				}
			}

			public void SetNewTransition (IAnimationTransition transition)
			{
				// When the animateable is hidden, nothing is animated, but ForceStop still
				// finishes the transition, so for an AnimationTransition its done action runs.
				if (!mUtilities.IsEnabled) {
					transition.ForceStop ();
					return;
				}

				if (IsInTransition) {
					mCurrentTransition.ForceStop ();
				}
				transition.Start ();
				// A transition with nothing to change has already finished inside Start, so the
				// previous transition, which is no longer playing, stays stored.
				if (!transition.IsPlaying)
					return;
				mCurrentTransition = transition;
			}

			public void SetNewBodyPartAnimation (TargetConfiguration target)
			{
				mBodyAnimator.SetTarget (target);
			}

			public void Update (float delta)
			{
				mParameters.Values.Apply (p => p.Update ());
				mBodyAnimator.Update (Utilities, delta);
				mCurrentTransition.Update (delta);
			}

			public bool IsInTransition
			{
				get { return mCurrentTransition.IsPlaying; }
			}

			public IAnimationUtilities Utilities
			{
				get { return mUtilities; }
			}
		}
}
