/*
 * Tweens one animator layer's weight from its current value to a target, reusing a single change
 * object whose weight is overwritten and reapplied on each step.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;

namespace RENSAREN.UnityCommons.Animation.Changes
{
	public class TweenAnimatorLayerWeight : ATweenedValue
	{
		private readonly AnimatorLayerWeightChange mChange;
		private readonly AnimatorLayer mLayer;

		public TweenAnimatorLayerWeight(AnimatorLayer layer, float to, float duration)
			: base(to, duration)
		{
			mLayer = layer;
			// The weight given here is replaced in SetValue before every apply.
			mChange = new AnimatorLayerWeightChange(layer, 0f);
		}

		protected override float GetInitialValue()
		{
			return CharacterController.AnimatorController.GetLayerWeight(mLayer);
		}

		protected override void SetValue(float value)
		{
			mChange.Weight = value;
			CharacterController.AnimatorController.ApplyChange(mChange);
		}
	}
}
