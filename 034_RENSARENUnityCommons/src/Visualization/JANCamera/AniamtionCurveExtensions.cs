/*
 * Duration is the time of the curve's last key; a curve with no keys throws.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public static class AniamtionCurveExtensions
    {
        public static float Duration(this AnimationCurve curve) 
	    {	
		    return curve.keys[curve.keys.Length - 1].time;
	    }
    }
}
