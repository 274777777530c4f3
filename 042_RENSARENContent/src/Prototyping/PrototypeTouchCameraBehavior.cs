/*
 * Prototype camera that pans with a single pointer, can rotate with a two-finger twist or a
 * right-mouse drag, and can follow the height of ground on a chosen layer. Awake saves the start
 * pose, the drag speed and a layer mask. Each Update rotates first and then pans. When RaycastYPos
 * is on, UpdateHeight replaces the vertical part of the pan and records whether ground was found.
 * With LockUpCamera on, a missed ground test puts the camera back at its last valid position.
 */
using UnityEngine;

namespace RENSAREN.Content.Prototyping
{
    public class PrototypeTouchCameraBehavior : MonoBehaviour
    {
        public float DragSpeed = -0.1f;
    
        public bool AllowRotation;
        public bool LockUpCamera;
        public bool RaycastYPos;

        public string RaycastLayerName;
        public float OffsetY;
    
        private Vector3? mLastMousePosition;
        private Vector3? mLastRotationMousePosition;
    
        private LayerMask mRayCastLayer;
    
        private Vector3 mLastValidPosition;
        private Vector3 mStartPosition;
        private Quaternion mStartRotation;
        private float mStartDragSpeed;

        private bool mHitCameraPlane = true;
    
        private void Awake()
        {
            // A value of -1 hands the frame rate back to the platform default.
            Application.targetFrameRate = -1;
            // Turns the layer index into a mask with only that layer's bit set, so raycasts test
            // only that layer.
            mRayCastLayer = 1 << LayerMask.NameToLayer(RaycastLayerName);
            mLastValidPosition = transform.position;
            mStartPosition = transform.position;
            mStartRotation = transform.rotation;
            mStartDragSpeed = DragSpeed;        
        }
    
        void Update () 
        {
            Vector3 mousePos = Input.mousePosition;
        
            Vector3 trans = this.transform.position;        
        
            if (AllowRotation)            
                UpdateRotation();
        
            // Panning is skipped while two or more fingers are down, so a two-finger twist does
            // not also pan.
            if (Input.GetMouseButton(0) && Input.touchCount < 2)
            {
                // The first frame of a drag has no previous position, so it moves nothing. After
                // that, delta is the previous position minus the current one.
                Vector3 delta = (mLastMousePosition.HasValue) ? (mLastMousePosition.Value - mousePos) : Vector3.zero;
                mLastMousePosition = mousePos;

                float yPos = 0.0f;
                // Screen x maps to local x and screen y maps to local z. With the default
                // DragSpeed of -0.1 the factor is 0.0125, so a pointer moving 80 pixels right
                // gives a delta.x of -80 and moves the camera -1 along local x.
                Vector3 translationVector = new Vector3(delta.x * -DragSpeed / 8, yPos, delta.y * -DragSpeed / 8);
                            
                if (RaycastYPos)
                {
                    translationVector = UpdateHeight(translationVector);
                }
            
                // mHitCameraPlane starts true and changes only inside UpdateHeight. Without
                // RaycastYPos, the lock never blocks movement.
                if (mHitCameraPlane || !LockUpCamera)
                {       
                    this.transform.Translate(translationVector.x, translationVector.y, translationVector.z);
                    mLastValidPosition = this.transform.position;
                }
                else
                {
                    this.transform.position = mLastValidPosition;
                }
            }
            else
            {
                // Clearing the stored position makes the next press start from a zero delta, so
                // the camera does not jump.
                mLastMousePosition = null;
            }
        }
        
        private void UpdateRotation()
        {
            float deltaX = 0.0f;
        
            if (Input.touchCount == 2) 
            {
                Vector2 p0 = Input.touches[0].position;
                Vector2 p1 = Input.touches[1].position;
                // p2 is where the second finger was on the previous frame. The angle is measured
                // around the first finger, using the second finger's current and previous offsets.
                Vector2 p2 = p1 - Input.touches[1].deltaPosition;

                Vector2 newVector = p2 - p0;
                Vector2 oldVector = p1 - p0;
        
                float dot = 0;
            
                if (Input.touches[1].deltaPosition.sqrMagnitude > 0)
                {
                    // Signed angle in radians between the second finger's old and new offsets from the
                    // first finger. The clamp keeps float error out of Acos's -1..1 domain.
                    dot = Mathf.Acos(Mathf.Clamp(Vector3.Dot(oldVector.normalized, newVector.normalized), -1f, 1f));    
                    dot *= Mathf.Sign(oldVector.x * newVector.y - oldVector.y * newVector.x);
                }            
            
                deltaX = dot;     
            }
        
            else if (Input.GetMouseButton(1))
            {           
                // Right-drag rotation uses only horizontal motion divided by 1000. Moving 100
                // pixels right gives 0.1.
                deltaX =  (mLastRotationMousePosition.HasValue) ? -1f * (mLastRotationMousePosition.Value.x - Input.mousePosition.x) / 1000 : 0.0f;                
                mLastRotationMousePosition = Input.mousePosition;
            }
            else
            {
                mLastRotationMousePosition = null;
            }
            
            // Both rotation paths share this call. deltaX is scaled by 3 and the camera turns
            // about the world up axis.
            transform.RotateAround(new Vector3(0,1,0), deltaX * 3);   
        }
    
        private Vector3 UpdateHeight(Vector3 trans)
        {        
            Vector3 ret = trans;
            Vector3 newVector = trans;
        
            // The ray is cast at the horizontal position the camera would reach after this frame's
            // pan.
            Vector3 newPos = this.transform.position + ret;
        
            mHitCameraPlane = false;
        
            Vector3 upperVector = new Vector3(newPos.x, OffsetY, newPos.z);
            Vector3 lowerVector = new Vector3(newPos.x, 0.0f, newPos.z);
        
            // The ray points straight down from height OffsetY. Its reach of OffsetY + 0.1 goes
            // just below y = 0.
            Ray ray = new Ray(upperVector, lowerVector - upperVector);
        
            RaycastHit hit;            
        
            if (Physics.Raycast(ray, out hit, OffsetY + 0.1f, mRayCastLayer))
            {
                // On a hit, the vertical step becomes the gap between the hit point and the
                // current height, so the camera lands on the surface. On a miss, the input vector
                // comes back unchanged and mHitCameraPlane stays false.
                newVector = new Vector3(ret.x, hit.point.y - this.transform.position.y, ret.z);
                mHitCameraPlane = true;
            }
        
            return newVector;
        }
    
    
        void OnGUI ()
        {
        }
    
        void ResetRotation()
        {
            transform.rotation = mStartRotation;
        }
    
        /// <summary>
        /// Puts back the position, rotation and drag speed that Awake saved.
        /// </summary>
        void ResetCamera()
        {
            transform.position = mStartPosition;        
            ResetRotation();
            DragSpeed = mStartDragSpeed;        
        }
    
    
    }
}
