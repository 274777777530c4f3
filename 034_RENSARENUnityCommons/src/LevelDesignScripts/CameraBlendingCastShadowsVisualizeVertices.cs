/*
 * Places a small sphere at each box corner stored by CameraBlendingCastShadows so the tested
 * points are visible in the scene. It runs once in Start, after the required component's Awake has
 * filled the array, and the spheres are never moved afterwards.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts {
    [RequireComponent(typeof(CameraBlendingCastShadows))]
    [IgnoreForCoverage]
    public class CameraBlendingCastShadowsVisualizeVertices : MonoBehaviour {
        private CameraBlendingCastShadows mCameraBlendingCastShadowsComponent;

        private void Start() {
            mCameraBlendingCastShadowsComponent = GetComponent<CameraBlendingCastShadows>();
            VisualizeVertices();
        }

        private void VisualizeVertices() {
            var vertices = mCameraBlendingCastShadowsComponent.GetVertices();
            for (var i = 0; i < vertices.Length; i++) {
                var v = vertices[i];
                // Each sphere is parented to this object, placed at its world-space corner and
                // named by its index; the scale factor makes it a quarter of the default sphere
                // size.
                var g = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                g.transform.SetParent(transform);
                g.transform.position = v;
                g.transform.localScale *= 0.25f;
                g.name = $"blendout_{i}";
            }
        }
    }
}
