/*
 * Wraps the scene blocker cutout prefab and exposes only its RectTransform, which is looked up by
 * name on every read. The parameterless constructor first instantiates a new copy from Resources,
 * and that copy stays in the scene until destroyed.
 */
using Codify;
using UnityEngine;

namespace RENSAREN.Client.UserInterface
{
    public class SceneBlockerCutoutView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;

        public SceneBlockerCutoutView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
        }

        public SceneBlockerCutoutView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/Items/SceneBlockerCutout")))
        {
        }

        public GameObject gameObject
        {
            get{ return mCodeAccess.gameObject; }
        }

        public RectTransform RectTransform
        {
            get{ return mCodeAccess.GetComponent<RectTransform>("RectTransform"); }
        }
    }

}
