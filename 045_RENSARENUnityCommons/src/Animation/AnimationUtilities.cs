/*
 * Answers questions about layer 0 of the Animator exposed by an IAnimateable, such as its state
 * tags, clip info and name hashes, and writes its speed and look-at pose. The transition states
 * poll these answers. The Animator is read from the animateable on every access rather than
 * stored, so whichever Animator it returns at that moment is the one queried.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using System;
		using Core.Compatibility.Coverage;
		using Core.Compability.Logging;
		using UnityCommons.Interfaces.Animation;
		using UnityCommons.Interfaces.Visualization.Animation;
		using UnityEngine;

		[IgnoreForCoverage]
		public class AnimationUtilities : IAnimationUtilities
		{
			private readonly IAnimateable mAnimateable;

			Animator Animator
			{
				get { return mAnimateable.Animator; }
			}

			public AnimationUtilities (IAnimateable animateable)
			{
				mAnimateable = animateable;
			}

			public float AnimationSpeed
			{
				set { Animator.speed = value; }
			}

			public bool IsInTransition
			{
				get { return Animator.IsInTransition (0); }
			}

			public bool IsDefaultState
			{
				get { return Animator.GetCurrentAnimatorStateInfo (0).IsTag ("default"); }
			}

			public bool IsEnabled
			{
				get { return mAnimateable.Visible; }
			}

			public bool IsIdleState
			{
				get
				{
					return Animator.GetCurrentAnimatorStateInfo (0).IsTag ("idle") ||
						Animator.GetCurrentAnimatorStateInfo (0).IsTag ("default");
				}
			}

			/// <summary>
			/// Unlike IsIdleState this checks the next state, so it turns true while a blend toward
			/// an idle-tagged state is still running.
			/// </summary>
			public bool IsLastTransitionState
			{
				get
				{
					return Animator.GetNextAnimatorStateInfo (0).IsTag ("idle") ||
						Animator.GetCurrentAnimatorStateInfo (0).IsTag ("default");
				}
			}

			public string CurrentClipName
			{
				get
				{
					AnimationInfo[] clipInfo = CurrentAnimationInfo;
					// With no clip on layer 0 the getter logs a warning with the stack trace and
					// returns a fixed placeholder name instead of indexing an empty array.
					if (clipInfo.Length > 0)
						return clipInfo[0].clip.name;
					else {
						Logger.Warning ("CurrentClipName_get returned no valid clipState \n {0}",
						                Environment.StackTrace);
						return "NoCurrentAnimationClipState";
					}
				}
			}

			public AnimationInfo[] CurrentAnimationInfo
			{
				get { return Animator.GetCurrentAnimationClipState (0); }
			}

			public AnimatorStateInfo CurrentAnimatorState
			{
				get { return Animator.GetCurrentAnimatorStateInfo (0); }
			}

			public void LookAt (BodyTransitionInfo currentState)
			{
				Animator.SetLookAtPosition (currentState.LookAt);
				// The arguments are overall weight 1, body and head weights taken from the state,
				// eyes 0 and clamp 1.
				Animator.SetLookAtWeight (1, currentState.BodyWeight, currentState.HeadWeight, 0, 1);
			}

			public int CurrentAnimationHash
			{
				get { return Animator.GetCurrentAnimatorStateInfo (0).nameHash; }
			}

			public int NextAnimationHash
			{
				get { return Animator.GetNextAnimatorStateInfo (0).nameHash; }
			}
		}
}
