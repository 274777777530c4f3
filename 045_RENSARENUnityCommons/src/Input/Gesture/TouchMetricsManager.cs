/*
 * Keeps one metrics record per touch, refreshed by calling Update once per frame. Update drops
 * records disabled on the previous call, then applies each current touch by phase: Began adds a
 * record from the factory, Ended or Canceled disables records with that id, and any other phase
 * moves the matching record. After that the touch counts are shifted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.Gesture
{
	public class TouchMetricsManager : ITouchMetricsManager
	{
		private readonly IInputUtility mInputUtility;
		private readonly ITouchMetricsFactory mMetricsFactory;
		 
		private readonly List<IModifyableTouchMetrics> mTouchMetrics = new List<IModifyableTouchMetrics>();
		
		public int CurrentTouchCount {
		    get;
		    private set;
		}
		
		public int PreviousTouchCount {
		    get;
		    private set;
		}

		public TouchMetricsManager(IInputUtility inputUtility, ITouchMetricsFactory metricsFactory)
		{
			mInputUtility = inputUtility;
			mMetricsFactory = metricsFactory;
		}
		
		public void Update(float deltaTime)
		{
			// Removal runs before new phases are applied, so an ended touch stays in the
			// enumeration, disabled, until the following Update.
			mTouchMetrics.RemoveAll(
			    t => !t.Enabled
			);
			
			mInputUtility.CurrentTouches
				.Apply(HandleTouchPhase);
						
			PreviousTouchCount = CurrentTouchCount;
			
			// Counts enabled records only, after this frame's phases. For example, with two
			// records where one ends this frame, PreviousTouchCount becomes 2 and
			// CurrentTouchCount becomes 1.
			CurrentTouchCount = this
                .Count(
                     t => t.Enabled
                );
		}
		
        public IEnumerator<ITouchMetrics> GetEnumerator()
        {
            return mTouchMetrics
                .Select<IModifyableTouchMetrics, ITouchMetrics>(
                    t => t
                )
                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

		void HandleTouchPhase(TouchData touch)
		{
			switch (touch.Phase)
			{
				case TouchPhase.Canceled:
				case TouchPhase.Ended:
					// Checks every record, so all records sharing the id are disabled.
					mTouchMetrics.Apply(
                        t => HandleCancel(t, touch.Id)
                    );
					
					break;
				case TouchPhase.Began:
					// No check for an existing id, so a repeated Began adds a second record with
					// the same id.
					mTouchMetrics.Add(
						mMetricsFactory.Create(touch.Position, touch.Id)
					);
					break;
				case TouchPhase.Stationary:
				case TouchPhase.Moved:
				default:
					// Skipped if no record has this id, for example when no Began was seen
					// for it.
					var metrics = mTouchMetrics.FirstOrDefault(
                        t => t.Id == touch.Id
                    );
					if (metrics != null)
						metrics.Update(touch.Position);
					break;
			}
		}
		
		void HandleCancel(IModifyableTouchMetrics metrics, int id)
		{
			if (metrics.Id == id)
				metrics.Disable();
		}
		
		#region IDisposable implementation
		public void Dispose ()
		{
		}

       
		#endregion
	}
}
