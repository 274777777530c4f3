/*
 * Moves a transform from PointOfOrigin to Destination as a timeline effect. Execute picks which
 * transform moves and splits both end points into a horizontal part and a height. It also converts
 * frame counts to seconds and then sets the started flag. From then on, each Update advances a
 * shared normalized time, evaluates three curves on it and writes the position. When that time
 * reaches 1, Update reports the finish to the owning timeline and disables the component.
 */
namespace RENSAREN.Content.Effects
{
	using Dalvevio.Unity.Timelines.Interfaces;
	using RENSAREN.Core.Compability.Logging;
	using RENSAREN.UnityCommons.Effects;
	using UnityEngine;

	using Logger = RENSAREN.Core.Compability.Logging.Logger;

	public class SpawnStagingEffect : MonoBehaviour, IVisualEffect
	{
		public enum TargetTransform
		{
			Source,
			Target,
			Custom
		}

		/// <summary>
		/// Chooses the moved transform: the source entity, the main target, or CustomTransform.
		/// </summary>
		public MoveTransformEffect.TargetTransform TargetedTransform;
		public Transform CustomTransform;
		public Transform PointOfOrigin;
		public Transform Destination;
		/// <summary>
		/// Divides each Frames* count to turn it into seconds.
		/// </summary>
		public int FramesPerSecond;
		public int FramesDistance;
		public AnimationCurve CurveDistance;
		public int FramesHeight;
		public AnimationCurve CurveHeight;
		public int FramesHeightOffset;
		/// <summary>
		/// Extra height added on top of the interpolated height, shaped by CurveHeightOffset; a
		/// curve that rises and falls gives an arc.
		/// </summary>
		public float HeightOffset;
		public AnimationCurve CurveHeightOffset;
		private Transform mTargetObject;
		private Vector3 mStartPosition;
		private Vector3 mEndPosition;
		private float mStartHeight;
		private float mEndHeight;
		private float mDurationDistance;
		private float mDurationHeight;
		private float mDurationHeightOffset;
		private float mMaxDurationFactor;
		private float mTimeAccum;
		private ITimeline mOwningTimeline;
		private bool mIsStarted;

		#region IVisualEffect implementation

		public void Execute(ITimeline owningTimeline, object programmingEnvironment)
		{
			this.mOwningTimeline = owningTimeline;
			var parameters = programmingEnvironment.ToParameters();
			switch (this.TargetedTransform)
			{
				case MoveTransformEffect.TargetTransform.Source:
					this.mTargetObject = parameters.Source.GameObject.transform;
					break;
				case MoveTransformEffect.TargetTransform.Target:
					this.mTargetObject = parameters.MainTarget.GameObject.transform;
					break;
				case MoveTransformEffect.TargetTransform.Custom:
					if (this.CustomTransform == null)
					{
						Logger.Warning(message: "CustomTransform is selected but no custom transform is set for {0}", this.name);
						this.FinishEffect();
					}

					this.mTargetObject = this.CustomTransform;
					break;
			}

			// Y is zeroed so the horizontal lerp carries no height; height is interpolated
			// separately from mStartHeight and mEndHeight.
			this.mStartPosition = new Vector3(x: this.PointOfOrigin.position.x, y: 0, z: this.PointOfOrigin.position.z);
			this.mEndPosition = new Vector3(x: this.Destination.position.x, y: 0, z: this.Destination.position.z);

			this.mStartHeight = this.PointOfOrigin.position.y;
			this.mEndHeight = this.Destination.position.y;

			// Example: FramesPerSecond 30 and FramesDistance 45 give 1/30 * 45 = 1.5 seconds.
			this.mDurationDistance = 1f / this.FramesPerSecond * this.FramesDistance;
			this.mDurationHeight = 1f / this.FramesPerSecond * this.FramesHeight;
			this.mDurationHeightOffset = 1f / this.FramesPerSecond * this.FramesHeightOffset;
			// All three curves share one normalized time based on the longest duration. With 45,
			// 30 and 15 frames at 30 fps, every curve is sampled from 0 to 1 over 1.5 seconds, so
			// the frame counts matter only through their maximum.
			this.mMaxDurationFactor = Mathf.Max(
				a: Mathf.Max(a: this.mDurationDistance, b: this.mDurationHeight),
				b: this.mDurationHeightOffset);
			this.mIsStarted = true;
		}

		private void Update()
		{
			if (this.mIsStarted == false)
			{
				return;
			}

			this.mTimeAccum += Time.deltaTime;
			// Goes from 0 at start to 1 after mMaxDurationFactor seconds; on the last frame it can
			// be slightly above 1.
			var value = this.mTimeAccum / this.mMaxDurationFactor;
			var xz = Vector3.Lerp(a: this.mStartPosition, b: this.mEndPosition, t: this.CurveDistance.Evaluate(time: value));
			var y = Mathf.Lerp(a: this.mStartHeight, b: this.mEndHeight, t: this.CurveHeight.Evaluate(time: value));
			var height = Mathf.Lerp(a: 0, b: this.HeightOffset, t: this.CurveHeightOffset.Evaluate(time: value));
			// Example: start height 0, end height 2, HeightOffset 3, with CurveHeight giving 0.5
			// and CurveHeightOffset giving 1, sets y = 1 + 3 = 4.
			this.mTargetObject.transform.position = new Vector3(x: xz.x, y: y + height, z: xz.z);

			// The last position is written before finishing, so the final frame still moves the
			// object.
			if (value >= 1)
			{
				this.FinishEffect();
			}
		}

		private void FinishEffect()
		{
			this.mOwningTimeline.EffectFinished(triggeringEffect: this);
			// Disabling stops further Update calls; mIsStarted and mTimeAccum keep their values.
			this.enabled = false;
		}

		public void ResetAndDeactivate()
		{
		}

		#endregion
	}
}
