/*
 * Gives typed access to a skill toggle prefab from the worldmap resource folder: its icon, text,
 * background, toggle images and event handlers. Both constructors end with only the root
 * CodeAccess stored. Each property asks it for the named component on every read, so repeated
 * reads repeat the lookup.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 108

namespace RENSAREN.Client.UserInterface
{

    public class MetaSkillToggleView : ICodifiedGameObject, ICodifiedPrefab {  


		private CodeAccess mCodeAccess;


        /// <summary>
        /// Each call instantiates another copy of the prefab, and that copy stays in the scene
        /// until something destroys it.
        /// </summary>
        public MetaSkillToggleView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Worldmap/MetaSkillToggle"))) { }


		
        public MetaSkillToggleView(GameObject instance) {
		  mCodeAccess = instance.GetComponent<CodeAccess>();

		}



		public GameObject gameObject {
		  get { return mCodeAccess.gameObject; }
		}

        public Image Icon {
            get { return mCodeAccess.GetComponent<Image>("Icon"); }
        }

        public ITextMeshProUGUIAccess Text {
            get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
        }

        public UIEventHandlers UIEventHandlers {
            get { return mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers"); }
        }

        public Image Background {
            get { return mCodeAccess.GetComponent<Image>("Background"); }
        }

        public ToggleImages ToggleImages {
            get { return mCodeAccess.GetComponent<ToggleImages>("ToggleImages"); }
        }
	}
}
