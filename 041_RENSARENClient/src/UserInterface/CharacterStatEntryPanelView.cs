/*
 * Wraps one stat entry prefab from UI/Items with the same three keyed parts as the perk entry
 * view: an Icon image, UIEventHandlers and a Name text access. Each property queries the root
 * CodeAccess when read, and there are no sub-views to build.
 */
using Codify;
using System;
using UnityEngine;
using UnityEngine.UI;
using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
    public class CharacterStatEntryPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;

        /// <summary>
        /// Needs only a CodeAccess on the given object; no sub-access is looked up here.
        /// </summary>
        public CharacterStatEntryPanelView(UnityEngine.GameObject instance)
        {
            this.mCodeAccess = instance.GetComponent<CodeAccess>();
        }

        public CharacterStatEntryPanelView()
          : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Items/CharacterStatEntryPanel")))
        {
        }

        public UnityEngine.GameObject gameObject
        {
            get
            {
                return this.mCodeAccess.gameObject;
            }
        }

        public UnityEngine.UI.Image Icon
        {
            get
            {
                return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("Icon");
            }
        }

        public UIEventHandlers UIEventHandlers
        {
            get
            {
                return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
            }
        }

        public ITextMeshProUGUIAccess Name
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Name");
            }
        }
    }
}
