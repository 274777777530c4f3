/*
 * Renders fog of war as a full-screen image effect. Each frame it reads the camera's settings,
 * builds four world-space rays to the far-plane corners, and passes them to the fog shader
 * together with the camera position, the fog texture, its UV scale and offset, and the height
 * bounds. It then blits through pass 0, or copies the image unchanged when CheckResources fails.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.PostProcessingEffects
{
    [UsedImplicitly]
    public class FogOfWarController : PostEffectsBase
    {
        [UsedImplicitly]
        public Texture FogMap;

        [UsedImplicitly]
        public Vector2 FogMapOffset;

        [UsedImplicitly]
        public Vector2 FogMapSize = Vector2.one*16;

        [UsedImplicitly]
        public Shader FogShader;

        [UsedImplicitly]
        public float MaxHeight = 999;

        /// <summary>
        /// These are reassigned from the camera on every render before being read.
        /// </summary>
        private float mCameraAspectRatio = 1.333333f;
        private float mCameraFar = 50;
        private float mCameraFov = 60;
        private float mCameraNear = 0.5f;
        private Material mFogMaterial;

        [UsedImplicitly]
        public float MinHeight = -999;

        protected override bool CheckResources()
        {
            // Creates the fog material from FogShader or reuses the existing one, and reports
            // whether the effect can run.
            CheckSupport(true);
            mFogMaterial = CheckShaderAndCreateMaterial(FogShader, mFogMaterial);
            if (!isSupported) ReportAutoDisable();
            return isSupported;
        }

        [UsedImplicitly]
        private void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            if (!CheckResources())
            {
                Graphics.Blit(source, destination);
                return;
            }
            Camera cam = GetComponent<Camera>();
            mCameraNear = cam.nearClipPlane;
            mCameraFar = cam.farClipPlane;
            mCameraFov = cam.fieldOfView;
            mCameraAspectRatio = cam.aspect;
            Matrix4x4 frustumCorners = Matrix4x4.identity;
            // Unity's fieldOfView is vertical, so the half angle gives the near plane's
            // half-height and the aspect ratio widens it to the half-width. For example, 60° at
            // near 0.5 gives about 0.289 up and, at aspect 1.333, about 0.385 right.
            float fovWHalf = mCameraFov*0.5f;
            Vector3 toRight = cam.transform.right*mCameraNear*Mathf.Tan(fovWHalf*Mathf.Deg2Rad)*mCameraAspectRatio;
            Vector3 toTop = cam.transform.up*mCameraNear*Mathf.Tan(fovWHalf*Mathf.Deg2Rad);
            Vector3 topLeft = (cam.transform.forward*mCameraNear - toRight + toTop);
            // The near-plane corner ray's length times far/near is the length of that ray at the
            // far plane. Every corner shares this length because the frustum is symmetric, so each
            // corner is normalized and rescaled to it.
            float camScale = topLeft.magnitude*mCameraFar/mCameraNear;
            topLeft.Normalize();
            topLeft *= camScale;
            Vector3 topRight = (cam.transform.forward*mCameraNear + toRight + toTop);
            topRight.Normalize();
            topRight *= camScale;
            Vector3 bottomRight = (cam.transform.forward*mCameraNear + toRight - toTop);
            bottomRight.Normalize();
            bottomRight *= camScale;
            Vector3 bottomLeft = (cam.transform.forward*mCameraNear - toRight - toTop);
            bottomLeft.Normalize();
            bottomLeft *= camScale;
            // The rows go topLeft, topRight, bottomLeft, bottomRight; changing this order changes
            // which corner the shader reads in each row.
            frustumCorners.SetRow(0, topLeft);
            frustumCorners.SetRow(1, topRight);
            frustumCorners.SetRow(2, bottomLeft);
            frustumCorners.SetRow(3, bottomRight);
            mFogMaterial.SetMatrix("_FrustumCornersWS", frustumCorners);
            mFogMaterial.SetVector("_CameraWS", cam.transform.position);
            mFogMaterial.SetTexture("_FogMap", FogMap);
            // x and y hold the reciprocal of the map size (0.0625 for the default 16), and z and w
            // hold the offset.
            mFogMaterial.SetVector("_FogUV",
                new Vector4(1.0f/FogMapSize.x, 1.0f/FogMapSize.y, FogMapOffset.x, FogMapOffset.y));
            mFogMaterial.SetFloat("_MinHeight", MinHeight);
            mFogMaterial.SetFloat("_MaxHeight", MaxHeight);
            Graphics.Blit(source, destination, mFogMaterial, 0);
        }
    }
}
