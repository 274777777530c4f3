/*
 * Holds a snap angle in degrees and a preferred player index that starts at -1; ToRadians turns 90
 * into about 1.5708.
 */
namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public class CameraSnapAngle
    {
        public float Angle { get; set; }
        public int PreferredPlayerIndex { get; set; }

        public CameraSnapAngle()
        {
            PreferredPlayerIndex = -1;
        }

        public float ToRadians()
        {
            return Angle * (float)System.Math.PI / 180;
        }
    }
}
