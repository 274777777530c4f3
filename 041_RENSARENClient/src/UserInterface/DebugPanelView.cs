using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using UnityEngine;
using UnityEngine.UI;
using Resources = UnityEngine.Resources;

namespace RENSAREN.Client.UserInterface
{
    /// <summary>
    /// Class containing all information of the prefab:  91ba5531ddca1594286b97da3f89ec62.
    /// </summary>
    public class DebugPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        /// <summary>
        /// Codified access instance containing component: UnityEngine.RectTransform Tabs
        /// which was assigned the component name: "Tabs".
        /// </summary>
        public RectTransform Tabs
        {
            get
            {
                // Looked up by name on every access; the name must match the one assigned in the
                // prefab's CodeAccess.
                return mCodeAccess.GetComponent<RectTransform>("Tabs");

            }

        }

        /// <summary>
        /// Codified access instance containing component: UnityEngine.RectTransform Content
        /// which was assigned the component name: "Content".
        /// </summary>
        public RectTransform Content
        {
            get
            {
                return mCodeAccess.GetComponent<RectTransform>("Content");

            }

        }

        /// <summary>
        /// Codified access instance containing a sub access: DebugTab
        /// which was assigned the sub access name: "DebugTab".
        /// </summary>
        public DebugTabView DebugTab
        {
            get
            {
                // Built once in the constructor, so every call returns the same view instance.
                return mDebugTab;

            }

        }

        /// <summary>
        /// View instance for the object containing the sub access with the sub access name: "DebugTab"
        /// and being of the type: DebugTab.
        /// </summary>
        public class DebugTabView : ICodifiedGameObject
        {
            private Codify.CodeAccess mCodeAccess;

            /// <summary>
            /// Codified access instance containing component: UnityEngine.UI.Button Button
            /// which was assigned the component name: "Button".
            /// </summary>
            public Button Button
            {
                get
                {
                    return mCodeAccess.GetComponent<Button>("Button");

                }

            }

            /// <summary>
            /// Codified access instance containing component: Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess Text
            /// which was assigned the component name: "Text".
            /// </summary>
            public ITextMeshProUGUIAccess Text
            {
                get
                {
                    return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");

                }

            }

            public DebugTabView(GameObject instance)
            {
                // Expects a CodeAccess component on the instance itself; all of the accessors
                // below go through it.
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }
            public GameObject gameObject { get { return mCodeAccess.gameObject; } }
        }
        private Codify.CodeAccess mCodeAccess;

        private DebugTabView mDebugTab;

        public DebugPanelView(GameObject instance)
        {
            // The "DebugTab" sub access must be present on the prefab, otherwise the construction
            // here fails.
            mCodeAccess = instance.GetComponent<CodeAccess>();
            // Assigning handler view instances to the variables.
            mDebugTab = new DebugTabView(mCodeAccess.GetSubAccess("DebugTab").gameObject);
        }

        /// <summary>
        /// Loads "UI/DebugMenu/DebugPanel" from Resources and creates a new instance on every call;
        /// each view owns its own copy.
        /// </summary>
        public DebugPanelView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/DebugMenu/DebugPanel")))
        {
        }

        public GameObject gameObject
        {
            get { return mCodeAccess.gameObject; }
        }
    }
}
