/*
 * Hides renderers but keeps their shadows whenever any corner of a set of box colliders projects
 * into a screen rectangle set by ScreenInset. Awake fills in missing references, turns every
 * BoxCollider under SourceCollider into eight world-space corners, and collects the renderers of
 * TargetRenderer. Each LateUpdate tests the corners stored in Awake against the rectangle. Once
 * the result has held for DelayChange seconds, it switches the renderers between
 * ShadowCastingMode.On and ShadowsOnly.
 */
using System;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;
using UnityEngine.Rendering;

namespace RENSAREN.UnityCommons.LevelDesignScripts {
    [IgnoreForCoverage]
    public class CameraBlendingCastShadows : MonoBehaviour {
        /// <summary>
        /// Each box has 2×2×2 corners, and mVertices holds them in blocks of this size, one block
        /// per collider.
        /// </summary>
        private const int VERTICES_PER_BOXCOLLIDER = 8;
        public Camera Camera;
        public float DelayChange = 0.25f;
        public bool IncludeChildren = true;
        public RectInset ScreenInset;
        public GameObject SourceCollider;
        public GameObject TargetRenderer;
        /// <summary>
        /// mCurrentState is the mode applied to the renderers (true means On). mDesiredState is the
        /// latest raw test result, and mTimeToChange counts down while the two differ.
        /// </summary>
        private bool mCurrentState = true;
        private bool mDesiredState;
        private Renderer[] mRenderer;
        private float mTimeToChange;
        private Vector3[] mVertices;

        private void Awake() {
            if (Camera == null) {
                Camera = Camera.main;
            }

            if (TargetRenderer == null) {
                TargetRenderer = gameObject;
            }

            if (SourceCollider == null) {
                SourceCollider = gameObject;
            }

            var bc = SourceCollider.GetComponentsInChildren<BoxCollider>();
            GetVertices(bc);
            mRenderer = IncludeChildren
                            ? TargetRenderer.GetComponentsInChildren<Renderer>()
                            : TargetRenderer.GetComponents<Renderer>();
            Debug.Log($"{Screen.currentResolution}, {Screen.width}, {Screen.height}");
        }


        /// <summary>
        /// Bits 0, 1 and 2 of j pick the signs of x, y and z of the half-size, so j = 5 (binary
        /// 101) gives (-size.x/2, +size.y/2, -size.z/2). Each corner is built in the collider's
        /// local space from center and size, then moved to world space by the collider's transform,
        /// which also applies its rotation and scale.
        /// </summary>
        private void GetVertices(BoxCollider[] boxCollider) {
            // An empty collider array leaves mVertices empty, and LateUpdate then always wants the
            // On state.
            mVertices = new Vector3[boxCollider.Length*VERTICES_PER_BOXCOLLIDER];
            for (var i = 0; i < boxCollider.Length; i++) {
                var b = boxCollider[i];
                var center = b.center;
                var size = b.size;

                for (var j = 0; j < VERTICES_PER_BOXCOLLIDER; j++) {
                    var vertex = size/2f;
                    vertex.Scale(new Vector3((j & 1) == 0 ? 1f : -1f,
                                             (j & 2) == 0 ? 1f : -1f,
                                             (j & 4) == 0 ? 1f : -1f));

                    var point = center + vertex;
                    mVertices[i*VERTICES_PER_BOXCOLLIDER + j] = b.transform.TransformPoint(point);
                }
            }
        }

        /// <summary>
        /// Returns the stored array itself; the vertex visualizer reads it in its Start.
        /// </summary>
        public Vector3[] GetVertices() {
            return mVertices;
        }

        private void LateUpdate() {
            // One corner inside the rectangle is enough to choose ShadowsOnly; only when every
            // corner is outside does the state stay On.
            var state = true;
            for (var i = 0; i < mVertices.Length; i++) {
                var v = mVertices[i];
                if (IsInBlendoutRect(v)) {
                    state = false;
                    break;
                }
            }

            // A new raw result restarts the delay. With DelayChange 0.25, a corner entering the
            // rect sets the timer to 0.25, which drains by deltaTime. If the corner leaves before
            // the timer reaches 0, desired equals current again and nothing is switched.
            if (mDesiredState != state) {
                mDesiredState = state;
                mTimeToChange = DelayChange;
            }


            // mDesiredState starts false and mTimeToChange starts at 0. So if a corner is inside
            // on the very first frame, the switch to ShadowsOnly happens without the delay.
            if (mDesiredState != mCurrentState) {
                mTimeToChange -= Time.deltaTime;
                if (mTimeToChange <= 0f) {
                    mCurrentState = mDesiredState;
                    for (var i = 0; i < mRenderer.Length; i++) {
                        mRenderer[i].shadowCastingMode = mDesiredState ? ShadowCastingMode.On : ShadowCastingMode.ShadowsOnly;
                    }
                }
            }
        }


        /// <summary>
        /// Insets are fractions of the screen removed from each edge, in pixel space where y grows
        /// upward, matching WorldToScreenPoint. On a 1920×1080 screen with the default Top 0.5, the
        /// rect is (0, 0, 1920, 540), the lower half. Rect.Contains with a Vector3 uses only x and
        /// y, so depth is ignored.
        /// </summary>
        private bool IsInBlendoutRect(Vector3 pos) {
            var width = Screen.width;
            var height = Screen.height;
            var l = width*ScreenInset.Left;
            var b = height*ScreenInset.Bottom;
            var r = width*ScreenInset.Right;
            var t = height*ScreenInset.Top;
            var rect = new Rect(0 + l, 0 + b, width - l - r, height - b - t);
            var v = Camera.WorldToScreenPoint(pos);
            return rect.Contains(v);
        }


        /// <summary>
        /// Serialized so it edits inline in the inspector, with each edge limited to 0–1 by its
        /// Range attribute.
        /// </summary>
        [Serializable]
        public class RectInset {
            [Range(0f, 1f)]
            public float Bottom;
            [Range(0f, 1f)]
            public float Left;
            [Range(0f, 1f)]
            public float Right;
            [Range(0f, 1f)]
            public float Top = 0.5f;
        }
    }
}
