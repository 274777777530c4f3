using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using UnityEngine;
using UnityEngine.UI;
using Resources = UnityEngine.Resources;

namespace RENSAREN.Client.UserInterface
{
    /// <summary>
    /// Class containing all information of the prefab:  8b2fba28186d7ae4e97fc10c9ca5f810.
    /// </summary>
    public class ListTabPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        private ListTabPanelView.ButtonView mButton;
        private Codify.CodeAccess mCodeAccess;

        /// <summary>
        /// Codified access instance containing a sub access: Button
        /// which was assigned the sub access name: "Button".
        /// </summary>
        public ListTabPanelView.ButtonView Button
        {
            get
            {
                // Built once in the constructor, so every call returns the same ButtonView.
                return mButton;

            }

        }

        /// <summary>
        /// View instance for the object containing the sub access with the sub access name: "Button"
        /// and being of the type: Button.
        /// </summary>
        public class ButtonView : ICodifiedGameObject
        {
            private Codify.CodeAccess mCodeAccess;

            /// <summary>
            /// Codified access instance containing component: UnityEngine.UI.Button Button
            /// which was assigned the component name: "Button".
            /// </summary>
            public UnityEngine.UI.Button Button
            {
                get
                {
                    // Fully qualified because the enclosing property is also named Button.
                    return mCodeAccess.GetComponent<UnityEngine.UI.Button>("Button");

                }

            }

            /// <summary>
            /// Codified access instance containing component: Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess Text
            /// which was assigned the component name: "Text".
            /// </summary>
            public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess Text
            {
                get
                {
                    return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("Text");

                }

            }

            public ButtonView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }
            public GameObject gameObject { get { return mCodeAccess.gameObject; } }
        }

        public ListTabPanelView(GameObject instance)
        {
            // The instance must carry a CodeAccess that has a sub access named "Button".
            mCodeAccess = instance.GetComponent<CodeAccess>();
            // Assigning handler view instances to the variables.
            mButton = new ButtonView(mCodeAccess.GetSubAccess("Button").gameObject);
        }

        /// <summary>
        /// Creates a new copy of "UI/DebugMenu/ListTabPanel" from Resources on every call.
        /// </summary>
        public ListTabPanelView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/DebugMenu/ListTabPanel")))
        {
        }

        public GameObject gameObject
        {
            get { return mCodeAccess.gameObject; }
        }
    }
}
