using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
	public class FireLaserTimelineEffect : AVisualEffect
	{
		#region Public Fields

		public float mCurrentTime;

		public Vector3 mEndposition;

		private LineRenderer mLineRenderer;

		public bool mStarted;

		public Vector3 mStartposition;

		#endregion

		#region Methods

		protected override void Execute()
		{
			// Turn on the line renderer
			mLineRenderer = gameObject.GetComponent<LineRenderer>();
			mLineRenderer.enabled = true;

			mStarted = true;
			
			// Set up the line

			// Set the start point
			mStartposition = VisualEffectParameters.Source.GameObject.transform.position + new Vector3(0f, 1.5f, 0f);
			// Set the end point 
			mEndposition = VisualEffectParameters.Target.GameObject.transform.position + new Vector3(0f, 1.5f, 0f);

			mCurrentTime = 0;
		}

        public void Update()
		{
			if (!mStarted)
			{
				return;
			}

			// Time runs at double speed, so the beam takes 0.5 seconds.
			mCurrentTime += Time.deltaTime * 2f;

			// Lerp the start point towards the end for a couple of frames
			mLineRenderer.SetPosition(0, mCurrentTime < 0.2f ? mStartposition : Vector3.Lerp(mStartposition, mEndposition, mCurrentTime - 0.2f));

			// Lerp the end position to the goal
			mLineRenderer.SetPosition(1, Vector3.Lerp(mStartposition, mEndposition, mCurrentTime));

			// At 1 the head reaches the end but the tail is still at 0.8, short of it.
			if (mCurrentTime < 1)
			{
				return;
			}

			// Turn off the line renderer
			mLineRenderer.enabled = false;

			Finish();
		}

		private void Finish()
		{
			// Event should be sent
			OwningTimeline.EffectFinished(this);

			mStarted = false;
        }


		public override void ResetAndDeactivate()
		{
        }

        #endregion
    }
}
