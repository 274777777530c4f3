/*
 * One frame after Execute, measures the horizontal distance between source and target. Above 1.1
 * it writes that distance into MoveBack and fires MoveIntoDistanceEvent; otherwise it fires
 * FinishTimelineEvent. It then finishes and disables itself.
 */
using Dalvevio.Unity.Timelines;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	public class MoveIntoMeleeDistanceEffect : AVisualEffect {
		public string                         FinishTimelineEvent   = "";
		public string                         MoveIntoDistanceEvent = "";
		public MoveIntoDistanceTowardsTargetDirection MoveBack;

		private const  float  MELEE_DISTANCE = 1.1f;
		private        bool   mStarted;
		private        float  mDistance;


		protected override void Execute() {
			mStarted = true;
		}


		private void Update() {
			if (!mStarted) {
				return;
			}

			mStarted = false;

			Vector3 sourcePosition = this.VisualEffectParameters.Source.WorldPosition;
			Vector3 targetPosition = this.VisualEffectParameters.Target.WorldPosition;

			targetPosition.y = sourcePosition.y;

			// For example, source (0,0,0) and target (3,5,4) flatten to (3,0,4), giving distance
			// 5.
			mDistance = Vector3.Distance(targetPosition, sourcePosition);

			if (mDistance > MELEE_DISTANCE) {
				MoveBack.Distance = mDistance;
				OwningTimeline.FireEvent(MoveIntoDistanceEvent);
			} else {
				OwningTimeline.FireEvent(FinishTimelineEvent);
			}

			FinishEffect();

			enabled = false;
		}
	}
}
