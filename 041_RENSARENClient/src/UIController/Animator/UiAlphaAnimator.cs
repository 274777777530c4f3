/*
 * Fades a CanvasGroup's alpha through a FloatValueTweener, deactivating the GameObject at alpha 0
 * and exposing an observable flag that turns true when a tween ends.
 */
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compatibility.Timing;
using UnityEngine;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UIController.Animator
{
	public class UiAlphaAnimator : System.IDisposable, IUiAnimator
	{
		private static float DEFAULT_FADE_TIME = 0.2f;

		private FloatValueTweener mTweener;
		private CanvasGroup mCanvasGroup;
		private IObservableVariable<bool> mIsFinished = new ObservableBool(false);

		public UiAlphaAnimator(IUpdateDispatcher dispatcher, CanvasGroup group)
			: this(dispatcher, group, DEFAULT_FADE_TIME)
		{
		}

		public UiAlphaAnimator(IUpdateDispatcher dispatcher, CanvasGroup group, float fadeTime)
		{
			// The tweener is given the reciprocal of fadeTime, so the default 0.2 becomes 5.
			var time = 1f / fadeTime;
			mTweener = new FloatValueTweener(dispatcher, time, OnValueChanged, OnFinished);

			mCanvasGroup = group;
		}

		public IObservableValue<bool> IsFinished => mIsFinished;

		private void OnFinished()
		{
			mIsFinished.Value = true;
		}

		public void OnValueChanged(float alpha)
		{
			mCanvasGroup.alpha = alpha;
			// At alpha 0 the group's GameObject is deactivated; any value above 0 turns it back
			// on.
			mCanvasGroup.gameObject.SetActive(alpha > 0);
		}

		public float CurrentValue => mCanvasGroup.alpha;

		public void AnimateTo(float newValue)
		{
			// Cleared before tweening so listeners such as UiLooper see a false-to-true change
			// when this tween finishes.
			mIsFinished.Value = false;
			mTweener.Tween(mCanvasGroup.alpha, newValue);
		}

		public void Dispose()
		{
			mTweener.Stop();
		}

		public void Stop()
		{
			mTweener.Stop();
		}
	}
}
