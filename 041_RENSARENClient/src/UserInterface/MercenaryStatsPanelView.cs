/*
 * Gives typed access to the mercenary stats panel prefab: its name, actions and state labels, two
 * health images and their group transform. The parameterless constructor instantiates a fresh copy
 * from Resources, and the other wraps an existing object. In both cases only the root CodeAccess
 * is kept, and every property looks up its component by key anew on each read.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 108

namespace RENSAREN.Client.UserInterface
{

    public class MercenaryStatsPanelView : ICodifiedGameObject, ICodifiedPrefab {  


		private CodeAccess mCodeAccess;


        public MercenaryStatsPanelView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Resting/MercenaryStatsPanel"))) { }


		
        /// <summary>
        /// No sub-views are built here, so the only requirement on the instance is a CodeAccess
        /// component on the root object.
        /// </summary>
        public MercenaryStatsPanelView(GameObject instance) {
		  mCodeAccess = instance.GetComponent<CodeAccess>();

		}



		public GameObject gameObject {
		  get { return mCodeAccess.gameObject; }
		}

        public ITextMeshProUGUIAccess Name {
            get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Name"); }
        }

        public ITextMeshProUGUIAccess Actions {
            get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Actions"); }
        }

        public ITextMeshProUGUIAccess State {
            get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("State"); }
        }

        public Image PersonalHealthMax {
            get { return mCodeAccess.GetComponent<Image>("PersonalHealthMax"); }
        }

        public Image CurrentHealth {
            get { return mCodeAccess.GetComponent<Image>("CurrentHealth"); }
        }

        public RectTransform HealthGroup {
            get { return mCodeAccess.GetComponent<RectTransform>("HealthGroup"); }
        }
	}
}
