/*
 * Stores a snap angle in degrees and a preferred player index, and converts the angle to radians
 * on demand.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera
{
    public class CameraSnapAngle
    {
        private float mAngle;

        private int mPreferredPlayerIndex;

        public float Angle
        {
            get { return mAngle; }
            set { mAngle = value; }
        }

        public int PreferredPlayerIndex
        {
            get { return mPreferredPlayerIndex; }
            set { mPreferredPlayerIndex = value; }
        }

        public CameraSnapAngle()
        {
            // Defaults to -1 rather than 0.
            PreferredPlayerIndex = -1;
        }

        public float ToRadians()
        {
            // Converts degrees to radians: 90 gives 90*PI/180, about 1.5708.
            return Angle*Mathf.PI/180.0f;
        }
    }
}
