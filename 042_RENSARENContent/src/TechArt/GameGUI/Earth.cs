/*
 * Lets the player spin a globe by dragging with the left mouse button, and links two UI markers to
 * points on the globe. Start connects each FollowTarget to the first child of its anchor and to
 * the scene and UI cameras. On press, Update records the pointer x and the globe's yaw; while the
 * button is held, it sets the yaw from those values plus the drag distance.
 */
using Dalvevio.Unity.Implementations.Adaptions.FloatingText;
using UnityEngine;

namespace RENSAREN.Content.TechArt.GameGUI
{
    class Earth : MonoBehaviour {
        public Transform earth;
        public Transform cityTransform;
        public Transform loadOutTransform;
        public Transform SceneCameraTransform;
        public Transform UICameraTransform;
        public Transform cityUI;
        public Transform loadOutUI;

        private Camera SceneCamera;
        private Camera UICamera;
        private FollowTarget city;
        private FollowTarget loadOut;

        private float pos;
        private float rot;

        // Use this for initialization
        void Start () {
            city = cityUI.GetComponent<FollowTarget>();
            loadOut = loadOutUI.GetComponent<FollowTarget>();
            SceneCamera = SceneCameraTransform.GetComponent<Camera>();
            UICamera = UICameraTransform.GetComponent<Camera>();

            city.Target = cityTransform.GetChild(0);
            city.GameCamera = SceneCamera;
            city.UICamera = UICamera;
            loadOut.Target = loadOutTransform.GetChild(0);
            loadOut.GameCamera = SceneCamera;
            loadOut.UICamera = UICamera;
        }

        // Update is called once per frame
        void Update () {
            
     
            if(UnityEngine.Input.GetMouseButtonDown(0)){
            
                pos = UnityEngine.Input.mousePosition.x;
                rot = earth.eulerAngles.y;
            }
            
            if(UnityEngine.Input.GetMouseButton(0)){
            
                float dif = pos - UnityEngine.Input.mousePosition.x;
                Vector3 euler = earth.eulerAngles;
            
                // Yaw is recomputed from the press values each frame instead of being accumulated,
                // so dragging 100 pixels left adds 8 degrees.
                euler.y = rot + dif*0.08f;
                earth.eulerAngles = euler;
            }
        }
    }
}
