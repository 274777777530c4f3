/*
 * Wraps one perk entry prefab, exposing its icon, its UIEventHandlers and its name text by key
 * through the CodeAccess on the root. It has no nested sub-views, so the constructor only reads
 * CodeAccess and looks up no sub-access.
 */
using Codify;
using System;
using UnityEngine;
using UnityEngine.UI;
using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
    public class CharacterPerkEntryPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;

        public CharacterPerkEntryPanelView(UnityEngine.GameObject instance)
        {
            this.mCodeAccess = instance.GetComponent<CodeAccess>();
        }

        /// <summary>
        /// Creates a new instance from the UI/Items prefab on each call, so several entries mean
        /// several separate copies.
        /// </summary>
        public CharacterPerkEntryPanelView()
          : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Items/CharacterPerkEntryPanel")))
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
