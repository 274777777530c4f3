/*
 * Gives typed access to the message panel prefab, with confirm and abort buttons plus its stretch
 * and anchor components; each is fetched by key from the root CodeAccess on every property read.
 */
using Dalvevio.Unity.UnityUI;
using Codify;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 108

namespace RENSAREN.Client.UserInterface
{

    public class MessagePanelView : ICodifiedGameObject, ICodifiedPrefab {  


		private CodeAccess mCodeAccess;



        public UIRectStretch UIRectStretch {
            get { return mCodeAccess.GetComponent<UIRectStretch>("UIRectStretch"); }
        }

        public UIRectAnchor RectAnchor {
            get { return mCodeAccess.GetComponent<UIRectAnchor>("RectAnchor"); }
        }

        public Button Confirm {
            get { return mCodeAccess.GetComponent<Button>("Confirm"); }
        }

        public Button Abort {
            get { return mCodeAccess.GetComponent<Button>("Abort"); }
        }
        
        /// <summary>
        /// Instantiates a new copy of the "UI/Items/MessagePanel" prefab and wraps it through the
        /// constructor below, which stores only the root CodeAccess.
        /// </summary>
        public MessagePanelView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/Items/MessagePanel"))) { }


		
        public MessagePanelView(GameObject instance) {
		  mCodeAccess = instance.GetComponent<CodeAccess>();

		}



		public GameObject gameObject {
		  get { return mCodeAccess.gameObject; }
		}
	}
}
