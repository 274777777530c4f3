/*
 * Attaches a name-tag prefab instance under this object and shows two strings on it. The prefab is
 * loaded once and shared by all instances. Each enable builds a fresh tag. Set may run before or
 * after enabling: the strings are stored and written once a tag exists.
 */
using Dalvevio.Unity.Implementations.Utilities;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation
{
    [IgnoreForCoverage]
    public class VisualEntityTagComponent : MonoBehaviour
    {
        /// <summary>
        /// Static, so the resource is loaded on the first enable of any instance and reused
        /// afterwards.
        /// </summary>
        private static GameObject sFieldPrefab;

        private string mReference;
        private string mSmallReference;
        
        private GameObject mTagGameObject;

        void OnEnable()
        {
            if (sFieldPrefab == null)
            {
                var resourceLoader = new LocalResourceLoader();
                sFieldPrefab = resourceLoader.LoadResource<GameObject>("Prefabs/Tags/Tag");
            }

            // Re-enabling would otherwise leave an extra tag under the object each time.
            if (mTagGameObject != null)
            {
                Destroy(mTagGameObject);
            }

            mTagGameObject = Instantiate(sFieldPrefab);
            mTagGameObject.transform.SetParent(transform);
            mTagGameObject.transform.localPosition = Vector3.zero;
            mTagGameObject.transform.localRotation = Quaternion.identity;

            SetInternal();
        }

        private void SetInternal()
        {
            // Children named "Label" and "Text" receive the main and small reference.
            mTagGameObject.Search<UnityEngine.UI.Text>("Label").text = mReference;
            mTagGameObject.Search<UnityEngine.UI.Text>("Text").text = mSmallReference;
        }

        public void Set(string reference, string smallReference)
        {
            this.mSmallReference = smallReference;
            mReference = reference;

            if (mTagGameObject != null)
            {
                SetInternal();
            }
        }
    }
}
