namespace RENSAREN.Content.Effects
{
	using System;
	using Dalvevio.Core.Compatibility.AoT;
	using Dalvevio.Unity.Timelines.Interfaces;
	using RENSAREN.UnityCommons.Interfaces.Visualization;
	using UnityEngine;

	/// <summary>
	///     Moves the given 'ProjectileBlueprint' gameObject in a straight line between 'Start' and 'End' point.
	///     The speed over the travelled time can be defined by a custom AnimationCurve. The duration the GameObject
	///     needs to travel from start to end can be defined and will result in containing the velocity variable.
	///     The 'UseTargetWorldPosition' flag indicates if the position on the target GameObject should be taken or the
	///     absolute world position. This variable is default set to false, to make sure that this effect is moving the
	///     object to the actual target position.
	/// </summary>
	public class StraightProjectileEffect : MonoBehaviour, IVisualEffect
	{
		public GameObject ProjectileBlueprint;
		public bool UseTargetWorldPosition = false;

		/// <summary>
		///     Defines the point of origin of the effect, means the point of spawn of the projectile. This point is absolute
		///     world pos if 'UseTargetWorldPosition' is set otherwise it wil be relative to the source unit position.
		/// </summary>
		public FilteredAnchor Start;

		/// <summary>
		///     Defines the end point of the effect, means the point where the projectile should stop travelling.
		///     This point is absolute world pos if 'UseTargetWorldPosition' is set otherwise it wil be relative
		///     to the target unit position.
		/// </summary>
		public FilteredAnchor End;

		/// <summary>
		///     Defines the speed of the projectile object between 'Start' and 'End' for every frame.
		/// </summary>
		public AnimationCurve SpeedCurve;

		/// <summary>
		///     Defines the time in seconds the projectile will travel between Start and End state.
		/// </summary>
		public float Duration = 1.5f;

		/// <summary>
		///     If checked, keep height of the base unit position always constant.
		/// </summary>
		public bool KeepStartHeight;

		private ITimeline mOwningTimeline;
		private GameObject mProjectile;
		private bool mIsActive;
		private float mTimer;
		private Vector3 mStartPoint;
		private Vector3 mEndPoint;

		#region IVisualEffect implementation

		/// <summary>
		/// Start uses the first anchor found; End is either the first filtered anchor or the
		/// activity's target world position.
		/// </summary>
		public void Execute(ITimeline owningTimeline, object programmingEnvironment)
		{
			this.mOwningTimeline = owningTimeline;
			var parameters = programmingEnvironment.ToParameters();

			this.mStartPoint = this.Start.FilterTarget(parameters: parameters).FirstOrDefaultAotCompatible().position;
			var end = this.UseTargetWorldPosition
				? parameters.TargetWorldPosition.ToVector3()
				: this.End.FilterTarget(parameters: parameters).FirstOrDefaultAotCompatible().position;

			// KeepStartHeight flattens the path by giving the end point the start's y.
			this.mEndPoint = this.KeepStartHeight
				? new Vector3(x: end.x, y: this.mStartPoint.y, z: end.z)
				: end;

			this.mProjectile = UnityEngine.Object.Instantiate(
				original: this.ProjectileBlueprint,
				position: this.mStartPoint,
				rotation: Quaternion.identity);

			this.mProjectile.SetActive(value: true);
			// The projectile faces its end point once at spawn; it is not turned again while it
			// flies.
			this.mProjectile.transform.LookAt(worldPosition: this.mEndPoint);

			this.mIsActive = true;
			this.mTimer = 0;
		}

		private void Update()
		{
			if (this.mIsActive == false)
			{
				return;
			}

			this.mTimer += Time.deltaTime;
			// SpeedCurve maps elapsed fraction to path fraction, so it controls pace and must
			// reach 1 for the effect to end.
			var factor = this.SpeedCurve.Evaluate(time: this.mTimer / this.Duration);
			this.mProjectile.transform.position = Vector3.Lerp(a: this.mStartPoint, b: this.mEndPoint, t: factor);

			// The end check is on the curve output, not on time: a curve that never comes within
			// 0.001 of 1 keeps the projectile alive past Duration.
			if (Math.Abs(value: factor - 1) < 0.001f)
			{
				this.Die();
			}
		}

		private void Die()
		{
			// Resetting first destroys the projectile before the timeline is told the effect is
			// done.
			this.ResetAndDeactivate();
			this.mOwningTimeline.EffectFinished(triggeringEffect: this);
		}

		public void ResetAndDeactivate()
		{
			this.mTimer = 0;
			this.mIsActive = false;
			if (this.mProjectile != null) UnityEngine.Object.Destroy(this.mProjectile);
		}

		#endregion
	}
}
