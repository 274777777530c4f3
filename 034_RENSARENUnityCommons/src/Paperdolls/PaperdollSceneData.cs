/*
 * Wraps one loaded paperdoll scene. It finds the scene's "Root" object, the marker component
 * beneath it, a camera and the camera anchor, and gives the camera its own 410x800 render texture.
 * The constructor stops at the first missing piece and logs, leaving the fields after it unset.
 * SetPaperdoll swaps in the shown model, owns it from then on and switches the camera on only
 * while a model is present. Dispose detaches and destroys the texture and destroys the model.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using Dalvevio.Unity.Implementations.Utilities;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = System.Diagnostics.Debug;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Paperdolls
{
    public class PaperdollSceneData : IPaperdollSceneData
    {
        private const string PAPERDOLL_LAYER_NAME = "ActionRender";
        private const string IGNORE_FOR_OUTLINE_TAG = "IgnoreForOutline";

        private const string CAMERA_ANCHOR = "_CameraAnchor";

        private GameObject mPaperdollModel;

        private readonly Transform mPaperdollRoot;
        private Camera mCamera;

        private readonly Transform mPaperdollCameraRoot;

        /// <summary>
        /// The transform properties return null instead of throwing when the model or a scene part
        /// is absent.
        /// </summary>
        public Transform PaperdollTransform => mPaperdollModel != null ? mPaperdollModel.transform : null;
        public Transform PaperdollCameraRoot => mPaperdollCameraRoot != null ? mPaperdollCameraRoot.transform : null;
        public Transform PaperdollRoot => mPaperdollRoot != null ? mPaperdollRoot.transform : null;

        public bool IsPaperdollSet => mPaperdollModel != null;

        public PaperdollSceneData(Scene scene)
        {
            GameObject root = scene.GetRootGameObjects().FirstOrDefault(r => r.name == "Root");
            if (root == null)
            {
                Logger.Default.Error($"No 'Root' gameobject as root in scene {scene.name}");
                return;
            }

            PaperdollRootComponent paperdollRoot = root.GetComponentInChildren<PaperdollRootComponent>();
            if (paperdollRoot == null)
            {
                Logger.Default.Error($"No 'PaperdollRootComponent' in scene {scene.name}");
                return;
            }

            mPaperdollRoot = paperdollRoot.transform;
            // This is System.Diagnostics.Debug, so the assert is only compiled into DEBUG builds.
            Debug.Assert(mPaperdollRoot != null);
            // Inactive cameras are included because the camera is switched off whenever no model
            // is shown.
            mCamera = root.GetComponentInChildren<Camera>( /*includeInactive*/ true);
            if (mCamera == null)
            {
                Logger.Default.Error($"No paperdoll camera in scene {scene.name}");
                return;
            }

            // The camera stays off until a model arrives, so an empty scene renders nothing.
            mCamera.gameObject.SetActive(false);

            PaperdollRenderTexture = new RenderTexture(410, 800, 8, RenderTextureFormat.Default);
            PaperdollRenderTexture.name = "PaperdollRenderTexture";
            mCamera.targetTexture = PaperdollRenderTexture;

            // The anchor is looked up as a direct child of the marker's parent, which makes it a
            // sibling of the marker.
            Transform cameraRoot = mPaperdollRoot.parent.Find(CAMERA_ANCHOR);
            if (cameraRoot == null)
            {
                Logger.Default.Error($"No paperdoll camera root object found in scene {scene.name}");
                return;
            }

            mPaperdollCameraRoot = cameraRoot.transform;
            Debug.Assert(mPaperdollCameraRoot != null);
        }

        public RenderTexture PaperdollRenderTexture { get; }

        public void SetPaperdoll(GameObject model)
        {
            // The previous model is destroyed, so each model handed in is owned here until it is
            // replaced or cleared.
            if (mPaperdollModel != null)
                Object.Destroy(mPaperdollModel);

            mPaperdollModel = model;
            if (mPaperdollModel != null)
            {
                // Reparenting in local space and then zeroing the local pose puts the model
                // exactly on the marker.
                mPaperdollModel.transform.SetParent(mPaperdollRoot, /*worldPositionStays*/ false);

                mPaperdollModel.transform.localPosition = Vector3.zero;
                mPaperdollModel.transform.localRotation = Quaternion.identity;

                mPaperdollModel.SetLayerRecursive(LayerMask.NameToLayer(PAPERDOLL_LAYER_NAME));

                // Every renderer's object gets this tag, overwriting any tag it had before.
                mPaperdollModel.GetComponentsInChildren<Renderer>().Apply(r => r.gameObject.tag = IGNORE_FOR_OUTLINE_TAG);

                // The model root is expected to carry an Animator, and its Awareness float is set
                // to 1.
                Animator modelAnimator = mPaperdollModel.GetComponent<Animator>();
                modelAnimator.SetFloat(AnimatorParameters.Awareness.Name, 1f);
            }

            // The camera is active exactly when a model is set.
            mCamera.gameObject.SetActive(mPaperdollModel != null);
        }

        public void Dispose()
        {
            mCamera.targetTexture = null;
            mCamera.gameObject.SetActive(false);

            // The texture is released before its asset is destroyed.
            PaperdollRenderTexture.Release();
            Object.Destroy(PaperdollRenderTexture);
            if (mPaperdollModel != null)
            {
                Renderer modelRenderer = mPaperdollModel.GetComponentInChildren<Renderer>();
                if (modelRenderer == null)
                    return;

                // Only the materials of the first renderer found are destroyed, and then the model
                // itself.
                foreach (Material material in modelRenderer.materials)
                {
                    Object.DestroyImmediate(material);
                }

                Object.DestroyImmediate(mPaperdollModel);
            }
        }
    }
}
