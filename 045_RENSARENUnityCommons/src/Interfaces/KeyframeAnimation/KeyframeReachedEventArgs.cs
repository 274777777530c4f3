/*
 * Event arguments that hand subscribers the reached keyframe through a readonly field.
 */
using System;

namespace RENSAREN.UnityCommons.Interfaces.KeyframeAnimation
{
	public class KeyframeReachedEventArgs : EventArgs
	{
	    public readonly IKeyframe Keyframe;

        public KeyframeReachedEventArgs(IKeyframe keyframe)
        {
            Keyframe = keyframe;
        }
	}
}
