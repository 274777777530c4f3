/*
 * Rotates its game object each frame about every enabled axis at Speed * 100 degrees per second;
 * the default 0.5 gives 50.
 */
namespace RENSAREN.UnityCommons.Utilities {
    using UnityEngine;

    public class Spinner : MonoBehaviour {
        public float Speed = 0.5f;
        public bool X, Y, Z;

        private void Update() {
            float dv = Time.deltaTime * this.Speed * 100;
            this.gameObject.transform.Rotate(this.X ? dv : 0, this.Y ? dv : 0, this.Z ? dv : 0);
        }
    }
}
