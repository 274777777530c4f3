/*
 * Rotates the GameObject every frame about each enabled axis.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    [IgnoreForCoverage]
    public class Spinner : MonoBehaviour
    {
        public float Speed = 0.5f;
        
        public bool X;

        public bool Y;

        public bool Z;

        // Update is called once per frame
        void Update()
        {
            // Speed times 100 gives degrees per second, so the default 0.5 turns 50 degrees a
            // second on each selected axis.
            var speed = Time.deltaTime*Speed*100;
            
            gameObject.transform.Rotate(X? speed : 0f, Y ? speed : 0f, Z ?  speed : 0f);
        }
    }
}
