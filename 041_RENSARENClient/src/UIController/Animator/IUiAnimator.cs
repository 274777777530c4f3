/*
 * Moves a float toward a target with AnimateTo and can Stop. It exposes the current value and an
 * observable IsFinished flag.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UIController.Animator
{
	public interface IUiAnimator
	{
		void AnimateTo(float newValue);
		void OnValueChanged(float newValue);

		void Stop();

		float CurrentValue { get; }
		IObservableValue<bool> IsFinished { get; }
	}
}
