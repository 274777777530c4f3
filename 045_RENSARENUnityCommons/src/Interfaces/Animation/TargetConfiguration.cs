/*
 * Bundles a target BodyTransitionInfo, a duration and a completion callback into one object whose
 * properties cannot be changed after construction.
 */
using System;

namespace RENSAREN.UnityCommons.Interfaces.Animation
{
    public class TargetConfiguration
    {
        #region Properties

        public BodyTransitionInfo BodyTransitionInfo
        {
            get; private set;
        }

        public float Duration
        {
            get; private set;
        }

        public Action Callback
        {
            get; private set;
        }
      
        #endregion

        #region C'tors / D'tors

        /// <summary>
        /// No value is checked: the callback may be null and the duration may be zero or negative.
        /// </summary>
        public TargetConfiguration(BodyTransitionInfo bodyTransitionInfo, float duration, Action callback)
        {
            BodyTransitionInfo = bodyTransitionInfo;
               
            Duration = duration;
            Callback = callback; 
        }     
        
        #endregion
    }
}
