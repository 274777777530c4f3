/*
 * Moves the source in a straight line over Duration seconds toward the end position of a forced
 * movement registered for it in the environment. EffectExecute finds the
 * ForcedMovementConfiguration whose EntityId matches the source and takes the last key in its
 * Movements. Update then places the source at the start position plus a time fraction of the
 * offset. With no configuration or no movements, the effect logs a warning and finishes.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
	[UsedImplicitly]
	public class LeapMovementEffect : BaseEffect
	{
		[UsedImplicitly]
		public float Duration = 1.0f;

        private ForcedMovementConfiguration mConfiguration;
	    private bool mRunning;
	    private float mCurrentTime;
	    private Vector2D mForwardVector;
	    private Vector2D mStartPosition;

        protected override void EffectExecute()
        {
            mConfiguration = Environment.Environment.GetComponents<ForcedMovementConfiguration>().FirstOrDefaultAotCompatible(e => e.EntityId == Environment.Source.ID);
            if (mConfiguration == null || mConfiguration.Movements.Count == 0)
            {
                Exit("No ForcedMovementConfiguration found for LeapMovementEffect.");
                return;
            }

            // Reverse().First() takes the last key in the collection's enumeration order.
            var forcedMovementId = mConfiguration.Movements.Keys.Reverse().First();

            mStartPosition = Environment.Source.GameObject.transform.position.ToVector2D();
            mForwardVector = mConfiguration.Movements[forcedMovementId].EndPosition - mStartPosition;
            mCurrentTime = 0f;
            mRunning = true;
        }

	    private void Exit(string message)
        {
            OwningTimeline.EffectFinished(this);
            Logger.Warning(message);
        }
    
        [UsedImplicitly]
        private void Update()
	    {
            if (!mRunning)
	            return;

	        mCurrentTime += Time.deltaTime;

	        if (mCurrentTime >= Duration)
	        {
                OwningTimeline.EffectFinished(this);
	            mRunning = false;
	        }
            else
            {
                // Example: a start of (0,0) and an end of (4,2) give (2,1) at half of Duration,
                // before the conversion to Vector3.
                Source.transform.position = (mStartPosition + RelativeTime * mForwardVector).ToVector3();
            }
	    }

	    private float RelativeTime
        {
            // Clamped to 1 so the fraction never carries the source past the end point.
            get { return Math.Min(mCurrentTime/Duration, 1.0f); }
	    }
	}
}
