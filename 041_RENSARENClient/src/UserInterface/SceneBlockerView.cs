/*
 * Wraps the scene blocker prefab with typed access to its event handlers, rect stretch and image,
 * each looked up by name on every read. The properties are declared before the constructor, but
 * that order has no effect: the constructor sets mCodeAccess before any caller can reach them. The
 * parameterless constructor instantiates a fresh copy from Resources.
 */
using Dalvevio.Unity.UnityUI;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
    public class SceneBlockerView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;

        public UIEventHandlers UIEventHandlers
        {
            get{ return mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers"); }
        }

        public UIRectStretch UIRectStretch
        {
            get{ return mCodeAccess.GetComponent<UIRectStretch>("UIRectStretch"); }
        }

        public Image Image
        {
            get{ return mCodeAccess.GetComponent<Image>("Image"); }
        }

        public SceneBlockerView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
        }

        public SceneBlockerView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/Items/SceneBlocker")))
        {
        }

        public GameObject gameObject
        {
            get{ return mCodeAccess.gameObject; }
        }
    }

}
