/*
 * Keeps a UI camera matched to the main camera: Awake moves it under the main camera's parent and
 * copies the field of view once, and Update copies local position and rotation every frame. Awake
 * needs a main camera and a Camera on this object.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    [IgnoreForCoverage]
    public class UiCameraUnityComponent : MonoBehaviour
    {
        private void Awake()
        {
            this.transform.parent = UnityEngine.Camera.main.transform.parent;
            this.GetComponent<UnityEngine.Camera>().fieldOfView = UnityEngine.Camera.main.fieldOfView;
        }

        private void Update()
        {
            this.transform.localPosition = UnityEngine.Camera.main.transform.localPosition;
            this.transform.localEulerAngles = UnityEngine.Camera.main.transform.localEulerAngles;
        }
    }
}
