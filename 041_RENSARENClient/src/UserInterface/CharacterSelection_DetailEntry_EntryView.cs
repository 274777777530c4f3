/*
 * Wraps a single-level entry prefab from the main menu, giving access to a Bulletpoint image and a
 * Text access, each resolved by key through the root CodeAccess when read. It has no sub-views, so
 * construction needs only the CodeAccess component.
 */
using Codify;
using System;
using UnityEngine;
using UnityEngine.UI;
using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
    public class CharacterSelection_DetailEntry_EntryView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;

        public CharacterSelection_DetailEntry_EntryView(UnityEngine.GameObject instance)
        {
            this.mCodeAccess = instance.GetComponent<CodeAccess>();
        }

        /// <summary>
        /// Each call loads the prefab and creates a separate instance before wrapping it.
        /// </summary>
        public CharacterSelection_DetailEntry_EntryView()
          : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/MainMenu/CharacterSelection_DetailEntry_Entry")))
        {
        }

        public UnityEngine.GameObject gameObject
        {
            get
            {
                return this.mCodeAccess.gameObject;
            }
        }

        public UnityEngine.UI.Image Bulletpoint
        {
            get
            {
                return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("Bulletpoint");
            }
        }

        public ITextMeshProUGUIAccess Text
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
            }
        }
    }
}
