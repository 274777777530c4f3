/*
 * Moves an object toward targetPosition by turning it gradually and flying forward along its
 * facing, which gives curved paths. The class has no Update, so another component must call
 * UpdateMove each frame.
 */
using UnityEngine;

namespace RENSAREN.Client.Effects
{
    /// <summary>
    /// Stores a minimum and maximum for a field that this attribute marks.
    /// </summary>
    public class GreyMinMaxSliderAttribute : PropertyAttribute
    {
        public readonly float max;
        public readonly float min;
    
        public GreyMinMaxSliderAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
    
    public class GreyFly : MonoBehaviour
    {
        public bool debug = false;
        public float forwardSpeed;
        public float angularSpeed;
        public Vector3 targetPosition;
    
        private Transform thisTransform;
    
        void Awake()
        {
            // cache transform to avoid garbage collection.
            thisTransform = transform;
        }
        
        /// <summary>
        /// The turn eases by angularSpeed times deltaTime each call, so 2 at 0.016 s covers 3.2% of
        /// the remaining angle per frame.
        /// </summary>
        public void UpdateMove()
        {
            // Rotate to face target
            thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, Quaternion.LookRotation(targetPosition - thisTransform.position), angularSpeed * Time.deltaTime);
            
            // Forward speed
            thisTransform.position += thisTransform.forward * forwardSpeed * Time.deltaTime;
    
            // The white line to the target is drawn only when debug is on.
            if(!debug) return;
            
            Debug.DrawLine(thisTransform.position, targetPosition, Color.white);
        }
    }
}
