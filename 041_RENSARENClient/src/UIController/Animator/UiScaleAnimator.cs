/*
 * Scales a GameObject by tweening a factor that starts at 1 and applying each change
 * multiplicatively to its current localScale.
 */
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compatibility.Timing;
using UnityEngine;

namespace RENSAREN.Client.UIController.Animator
{
	public class UiScaleAnimator : System.IDisposable
	{
		private static float DEFAULT_TWEEN_TIME = 0.2f;
		private FloatValueTweener mTweener;

		private GameObject mGameObject;
		private float mCurrentScaleFactor;

		public UiScaleAnimator(IUpdateDispatcher dispatcher, GameObject gameObject, float maxScale)
		{
			mGameObject = gameObject;
			mCurrentScaleFactor = 1;
			// The tweener moves the whole distance from 1 to maxScale within the tween time.
			var time = Mathf.Abs(maxScale - mCurrentScaleFactor) / DEFAULT_TWEEN_TIME;
			mTweener = new FloatValueTweener(dispatcher, time, OnValueChanged);
		}

		private void OnValueChanged(float newValue)
		{
			// Applies the ratio of the new factor to the old one, e.g. going from 1.0 to 1.2
			// multiplies localScale by 1.2, and going back to 1.0 multiplies it by 1/1.2; a factor
			// of 0 skips scaling because it cannot be divided by.
			if (mCurrentScaleFactor != 0f)
			{
				float changedScale = newValue / mCurrentScaleFactor;
				mGameObject.transform.localScale *= changedScale;
			}
			mCurrentScaleFactor = newValue;
		}

		public void Dispose()
		{
			mTweener.Stop();
		}

		public void ScaleTo(float newValue)
		{
			mTweener.Tween(mCurrentScaleFactor, newValue);
		}
	}
}
