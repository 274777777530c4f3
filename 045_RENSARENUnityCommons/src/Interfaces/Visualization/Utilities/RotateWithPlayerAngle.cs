/*
 * Carries an angle in degrees and a preferred player index, with the same layout and radian
 * conversion as CameraSnapAngle.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Utilities
{
    public class RotateWithPlayerAngle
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

        public RotateWithPlayerAngle()
        {
            // Defaults to -1 rather than 0.
            PreferredPlayerIndex = -1;
        }

        public float ToRadians()
        {
            // For example, 180 degrees gives 180*PI/180, which is PI, about 3.1416.
            return Angle*Mathf.PI/180.0f;
        }
    }
}
