/*
 * Spins OutroCamRotor about its Y axis every frame at RotationSpeed degrees per second.
 */
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class OutroCameraRotator : MonoBehaviour
    {
        public float RotationSpeed = 5.0f;
        public Transform OutroCamRotor;

        private void Update()
        {
            OutroCamRotor.transform.Rotate(0, Time.deltaTime*RotationSpeed, 0);
        }
    }
}
