/*
 * Rotates this transform each frame by RotationSpeed, in degrees per second on each axis.
 */
using UnityEngine;


namespace RENSAREN.Content.TechArt
{
    public class RotateTransform : MonoBehaviour
    {
        public Vector3 RotationSpeed = Vector3.zero;

        void Update ()
        {
            float dt = Time.deltaTime;
            transform.Rotate(RotationSpeed * dt);
        }
    }
}
