using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    /// <summary>
    /// Sits beside an animated object (the intro camera) and passes the animation event at the
    /// end of its clip on to whoever subscribed, so code can wait for the animation without
    /// knowing its length.
    /// </summary>
    public class AnimationFinishedTriggerDelegator : MonoBehaviour
    {
        public event Action OnAnimationFinished;

        /// <summary>
        /// Called by the animation event by name. Without subscribers nothing happens.
        /// </summary>
        [UsedImplicitly]
        public void AnimationFinished()
        {
            var handler = OnAnimationFinished;
            if (handler != null)
                handler();
        }
    }
}
