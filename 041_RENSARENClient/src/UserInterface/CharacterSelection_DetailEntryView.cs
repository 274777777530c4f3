/*
 * Wraps a detail entry prefab from the main menu. A title text and title image are looked up by
 * key on the root CodeAccess, and one SubentryGroup sub-object is wrapped once in the constructor.
 * SubentryGroupView carries no component properties, only the GameObject of that sub-object.
 */
using Codify;
using System;
using UnityEngine;
using UnityEngine.UI;
using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
    public class CharacterSelection_DetailEntryView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;
        private CharacterSelection_DetailEntryView.SubentryGroupView mSubentryGroup;

        public CharacterSelection_DetailEntryView(UnityEngine.GameObject instance)
        {
            this.mCodeAccess = instance.GetComponent<CodeAccess>();
            // Dereferenced at once, so the prefab or passed instance must provide the
            // SubentryGroup sub-access when the view is built.
            this.mSubentryGroup = new CharacterSelection_DetailEntryView.SubentryGroupView(this.mCodeAccess.GetSubAccess("SubentryGroup").gameObject);
        }

        /// <summary>
        /// Instantiates a new copy of the prefab on every call and wraps that copy.
        /// </summary>
        public CharacterSelection_DetailEntryView()
          : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/MainMenu/CharacterSelection_DetailEntry")))
        {
        }

        public UnityEngine.GameObject gameObject
        {
            get
            {
                return this.mCodeAccess.gameObject;
            }
        }

        public ITextMeshProUGUIAccess TitleText
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("TitleText");
            }
        }

        public UnityEngine.UI.Image TitleImage
        {
            get
            {
                return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("TitleImage");
            }
        }

        public CharacterSelection_DetailEntryView.SubentryGroupView SubentryGroup
        {
            get
            {
                return this.mSubentryGroup;
            }
        }

        public class SubentryGroupView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public SubentryGroupView(UnityEngine.GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public UnityEngine.GameObject gameObject
            {
                get
                {
                    return this.mCodeAccess.gameObject;
                }
            }
        }
    }
}
