/*
 * Connects a Unity Animator to an animation-tags observer. On Awake, or on first access to
 * Observer, it finds the Animator on this object or its children and builds an observer from the
 * tag data on the Animator's object. If either is missing, it uses a do-nothing observer instead.
 * Each Update finds the first layer playing a clip, reports clip changes as forward playback, then
 * passes the observer the position within the current loop.
 */
using System;
using Dalvevio.Unity.AnimationTagging.Runtime;
using UnityEngine;

namespace Dalvevio.Unity.AnimationTagging.Mecanim
{
	public class AnimationTagObserverComponent
		: MonoBehaviour
	{
		public bool SearchAnimatorInHierarchy;

		public bool ReportErrors;

		private Animator mAnimator;

		private IAnimationTagsObserver mObserver;

		private string mCurrentClip;

		public IAnimationTagsObserver Observer
		{
			get
			{
				EnsureObserverReference();
				return mObserver;
			}
		}

		public void Awake()
		{
			EnsureObserverReference();
		}


		public void EnsureObserverReference()
		{
			// Once an observer is set, later calls do nothing, so an Animator or tag data added
			// afterwards is not picked up.
			if (mObserver != null)
			{
				return;
			}

			mAnimator = GetAnimator();

			if (mAnimator == null)
			{
				if (ReportErrors)
				{
					Debug.LogError(string.Format("{0}.<AnimationTagObserverComponent>: No animator found", this.gameObject.name));
				}

				mObserver = new NullAnimationTagsObserver();

				return;
			}

			var tags = mAnimator.gameObject.GetComponent<AnimationTagsComponent>();

			if (tags == null)
			{
				if (ReportErrors)
				{
					Debug.LogError(string.Format("{0}.<AnimationTagObserverComponent>: No animation tag data found", this.gameObject.name));
				}

				mObserver = new NullAnimationTagsObserver();
				
				return;
			}

			mObserver = new AnimationTagsObserver(new AnimationTagLookup(tags));
		}

		public void Update()
		{
			// mAnimator stays null when no Animator was found, so nothing runs in that case.
			if (mObserver == null || mAnimator == null)
			{
				return;
			}

			int currentLayerIndex = -1;

			for (int i = 0; i < mAnimator.layerCount; i++)
			{
				var clipInfoArray = mAnimator.GetCurrentAnimationClipState(i);

				foreach (var clipInfo in clipInfoArray)
				{
					var clipName = clipInfo.clip.name;

					if (!object.Equals(clipName, mCurrentClip))
					{
						SetNewAnimationClip(clipName);
					}

					currentLayerIndex = i;

					// Only the first clip of the first layer that has any clip is used.
					break;
				}

				if (currentLayerIndex >= 0)
				{
					break;
				}
			}

			if (currentLayerIndex >= 0)
			{
				var stateInfo = mAnimator.GetCurrentAnimatorStateInfo(currentLayerIndex);
				// The modulo keeps only the fraction of the current loop, so 2.25 becomes 0.25.
				mObserver.UpdateTo(stateInfo.normalizedTime % 1f);
			}
		}

		private void SetNewAnimationClip(string clip)
		{
			mObserver.ChangeAnimation(clip, AnimationDirection.Forward);
			// Storing the name makes ChangeAnimation fire once per clip switch, not every frame.
			mCurrentClip = clip;
		}

		private Animator GetAnimator()
		{
			if (SearchAnimatorInHierarchy)
			{
				return GetComponentInChildren<Animator>();
			}

			return GetComponent<Animator>();
		}
	}
}
