/*
 * Ping-pongs an animator between two values: each time IsFinished becomes true, the endpoints swap
 * and a new tween runs back.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UIController.Animator
{
	public class UiLooper : System.IDisposable
	{
		private BindingRepository mBindings;
		private IUiAnimator mAnimator;
		private float mToValue;
		private float mFromValue;

		public UiLooper(IUiAnimator animator)
		{
			mBindings = new BindingRepository();
			mAnimator = animator;
		}

		public void Loop(float fromValue, float toValue)
		{
			mFromValue = fromValue;
			mToValue = toValue;
			// Clearing first drops any binding from an earlier Loop call, so only one OnFinished
			// subscription exists; the start value is applied directly before tweening.
			mBindings.Clear();
			mBindings.Bind(mAnimator.IsFinished, OnFinished);
			mBindings.Initialize();
			mAnimator.OnValueChanged(fromValue);
			mAnimator.AnimateTo(toValue);
		}

		private void OnFinished(bool finished)
		{
			if (finished)
			{
				var temp = mFromValue;
				mFromValue = mToValue;
				mToValue = temp;
				mAnimator.AnimateTo(mToValue);
			}
		}

		public void Dispose()
		{
			mAnimator.Stop();
			mBindings.Dispose();
		}
	}
}
