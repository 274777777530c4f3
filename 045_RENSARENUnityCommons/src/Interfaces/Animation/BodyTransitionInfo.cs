/*
 * Holds an immutable look-at point plus body and head weights, with component-wise +, - and scalar
 * * operators. With these, two values can be blended as a + (b - a) * t. For example, body weights
 * 0 and 1 at t = 0.5 give 0.5, and the look-at points interpolate the same way. The struct does
 * not clamp any weight.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Animation
{
    public struct BodyTransitionInfo
    {
        #region Properties

        public Vector3 LookAt
        {
            get; private set;
        }

        public float BodyWeight
        {
            get; private set;
        }

        public float HeadWeight
        {
            get; private set;
        }

        #endregion

        #region C'tors / D'tors

        /// <summary>
        /// The call to this() zeroes every field first, which a struct needs before its
        /// auto-property setters may be called.
        /// </summary>
        public BodyTransitionInfo(Vector3 lookAt, float bodyWeight, float headWeight) : this() 
        {
            HeadWeight = headWeight;
            LookAt = lookAt;
            BodyWeight = bodyWeight;
        }

        #endregion

        #region Operators 

        public static BodyTransitionInfo operator +(BodyTransitionInfo lhs, BodyTransitionInfo rhs)
        {
            return new BodyTransitionInfo(lhs.LookAt + rhs.LookAt, 
                lhs.BodyWeight + rhs.BodyWeight, 
                lhs.HeadWeight + rhs.HeadWeight);
        }

        public static BodyTransitionInfo operator -(BodyTransitionInfo lhs, BodyTransitionInfo rhs)
        {
            return new BodyTransitionInfo(lhs.LookAt - rhs.LookAt, 
                lhs.BodyWeight - rhs.BodyWeight, 
                lhs.HeadWeight - rhs.HeadWeight);
        }

        /// <summary>
        /// Only the info * float order is defined, so float * info does not compile.
        /// </summary>
        public static BodyTransitionInfo operator *(BodyTransitionInfo lhs, float t)
        {
            return new BodyTransitionInfo(lhs.LookAt * t, 
                lhs.BodyWeight * t, 
                lhs.HeadWeight * t);
        }

        #endregion     
    }
}
