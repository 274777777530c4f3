/*
 * Collects every IDayNightCycleController from all loaded scenes and drives them to a common time
 * of day, either at once or by a two-second tween stepped once per frame.
 * GatherSceneDayNightCycleController must run first, because SetTimeOfDay and the tween reach only
 * the controllers in the gathered list. DayOfTime stores midnight as 24 rather than 0, and
 * SetTimeOfDay reads a stored 24 back as 0 when it starts a tween.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.SceneManagement;

namespace RENSAREN.UnityCommons.DayNightCycle
{
    /// <summary>
    /// A script that encapsulates all daynightcycle-controllers in an area.
    /// </summary>
    public class VisualDayNightCycleControls : MonoBehaviour
    {
        private readonly List<IDayNightCycleController> mDayNightCycleControllers = new List<IDayNightCycleController>();

        public float DayOfTime { get; private set; }

        public int ControllerCount 
        {
            get
            {
                return mDayNightCycleControllers.Count;
            }
        }

        public IEnumerable<IDayNightCycleController> DayNightCycleControllers
        {
            get
            {
                return mDayNightCycleControllers;
            }
        }

        public void GatherSceneDayNightCycleController()
        {
            // Clearing first lets repeated calls rebuild the list without keeping controllers from
            // unloaded scenes or adding duplicates.
            mDayNightCycleControllers.Clear();

            for (int i = 0; i < SceneManager.sceneCount; ++i)
            {
                var scene = SceneManager.GetSceneAt(i);
                if (scene.isLoaded)
                {
                    var rootObjects = scene.GetRootGameObjects();
                    foreach (var rootObj in rootObjects)
                    {
                        // Passing true also finds controllers on inactive objects, so they receive
                        // time changes too.
                        var dayNightControllerArray = rootObj.GetComponentsInChildren<IDayNightCycleController>(true);
                        foreach (var dayNightController in dayNightControllerArray)
                        {
                            mDayNightCycleControllers.Add(dayNightController);
                        }
                    }
                }
            }
        }

        public void SetTimeOfDay(float timeOfDay, bool instant)
		{
            // 24 can't be shown in the editor, so it's changed to 0 there. This method compensates for it.
			float oldDayTime = (int) DayOfTime == 24 ? 0 : DayOfTime;
            // Example: a tween from 22 with timeOfDay 0 stores 24 and lerps from 22 up to 24
            // instead of back down to 0; the next call then starts from 0 instead of 24.
            DayOfTime = (timeOfDay == 0) ? 24 : timeOfDay;

			if (!instant)
			{
				// Start tween coroutine
				StartCoroutine(TweenDayTimesAsync(oldDayTime, DayOfTime, 2.0f));
			}
			else
			{
				// The instant path passes the raw timeOfDay, so a 0 reaches the controllers as 0
				// even though DayOfTime holds 24.
				foreach (IDayNightCycleController dayNightController in mDayNightCycleControllers)
				{
					dayNightController.SetTimeOfDay(timeOfDay);
				}
			}
        }

	    private void TweenDayTimesSync( float oldDayTime, float newDayTime, float time )
	    {
		    float elapsedTime = 0;
		    while( elapsedTime < time )
		    {
			    var currentTime = Mathf.Lerp( oldDayTime, newDayTime, elapsedTime / time );

			    foreach( var dayNightController in mDayNightCycleControllers )
			    {
				    dayNightController.SetTimeOfDay( currentTime );
				    elapsedTime += Time.deltaTime;
			    }
		    }
	    }

	    /// <summary>
	    /// Advances by Time.deltaTime once per frame. With time 2 at 60 frames per second it runs
	    /// about 120 steps, each setting every controller to the lerped value.
	    /// </summary>
	    IEnumerator TweenDayTimesAsync( float oldDayTime, float newDayTime, float time )
	    {
		    float elapsedTime = 0;
		    while ( elapsedTime < time )
		    {
			    var currentTime = Mathf.Lerp( oldDayTime, newDayTime, elapsedTime / time );

			    // Iterating a snapshot keeps the loop valid even if a controller's SetTimeOfDay
			    // changes the list.
			    foreach( var dayNightController in mDayNightCycleControllers.ToArray() )
			    {

					dayNightController.SetTimeOfDay( currentTime );
			    }

			    elapsedTime += Time.deltaTime;

			    yield return null;
		    }

		    // The last frame's lerp factor stays below 1, so this final pass sets the exact
		    // target.
		    foreach( var dayNightController in mDayNightCycleControllers.ToArray() )
		    {
			    dayNightController.SetTimeOfDay( newDayTime );
		    }
        }
	}
}
