/*
 * Drives one parameter change through a chain of transition states. Start applies the setter and
 * advances the first state with zero delta. Update keeps advancing it with the frame time while
 * IsPlaying is set, and the states report back through the receiver methods. Finishing, whether by
 * force, timeout or the states, clears IsPlaying, resets the setter and runs the done action.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using System;
		using Interfaces.Animation;
		using Core.Compability.Logging;

		public class AnimationTransition : IAnimationTransition, ITransitionStateReceiver
		{
			private readonly IAnimationParameterSetter mSetter;
			private readonly Action mOnDone;
			private ITransitionState mCurrentState;

			public bool IsPlaying { get; private set; }
			public bool Interruptable { get; private set; }

			public void ForceStop ()
			{
				OnFinished ();
			}

			public AnimationTransition (IAnimationParameterSetter setter, ITransitionState startState, Action onDone,
			                            bool interruptable)
			{
				mSetter = setter;
				Interruptable = interruptable;
				mOnDone = onDone;
				mCurrentState = startState;
			}

			public void Start ()
			{
				// When the setter would change nothing, the transition ends at once: onDone runs
				// inside Start and IsPlaying stays false.
				if (!mSetter.HasChanges) {
					OnFinished ();
				}
				else {
					IsPlaying = true;
					mSetter.Apply ();
					mCurrentState = mCurrentState.NextState (this, 0);
				}
			}

			public void Update (float delta)
			{
				if (!IsPlaying)
					return;
				mCurrentState = mCurrentState.NextState (this, delta);
			}

			public override string ToString ()
			{
				return string.Format ("(Transition {0} in {1} state)", mSetter, mCurrentState);
			}

			public void OnLastStateReached ()
			{
				mSetter.Reset ();
			}

			public void OnTimeOut (string clipName)
			{
				Logger.Warning ("{0} with clip {1} runs forever, terminating.", this, clipName);
				OnFinished ();
			}

			public void OnFinished ()
			{
				IsPlaying = false;
				mSetter.Reset ();
				mOnDone ();
			}
		}
}
