/*
 * Tweens a float animator parameter from the value it holds when the tween starts to a target; the
 * base class computes each interpolated value and this class writes it through one reused change
 * object.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;

namespace RENSAREN.UnityCommons.Animation.Changes
{
	public class TweenAnimatorParameter : ATweenedValue
	{
		private readonly AnimatorParameterChangeFloat mChange;
		private readonly AnimatorParameterFloat mParameter;

		public TweenAnimatorParameter(AnimatorParameterFloat parameter, float to, float duration)
			: base(to, duration)
		{
			mParameter = parameter;
			mChange = new AnimatorParameterChangeFloat(parameter, 0f);
		}

		protected override float GetInitialValue()
		{
			// Read only when Start runs, so CharacterController is set by then.
			return CharacterController.AnimatorController.GetValue(mParameter);
		}

		protected override void SetValue(float value)
		{
			mChange.Value = value;
			CharacterController.AnimatorController.ApplyChange(mChange);
		}
	}
}
