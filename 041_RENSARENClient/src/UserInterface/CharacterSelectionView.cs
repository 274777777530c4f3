/*
 * Gives typed access to a character selection screen prefab. Its constructor reads the root
 * CodeAccess and wraps two sub-accesses, CharacterPanel and CharacterDetailsAnchor, once. The
 * remaining properties return buttons, a MultipleToggleGroup and text accesses looked up by key on
 * each read. The nested CharacterPanelView exposes a JANToggle, text, an image and UIEventHandlers
 * from its own sub-object, while CharacterDetailsAnchorView exposes nothing but its GameObject.
 */
using Codify;
using System;
using Dalvevio.Core.Unity;
using Dalvevio.Core.Unity.Interfaces;
using UnityEngine;
using UnityEngine.SceneManagement;
using RENSAREN.Client.UIController.MenuUI;
using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.ThirdPartyIntegration;
using GameObject = UnityEngine.GameObject;

namespace RENSAREN.Client.UserInterface
{
    public class CharacterSelectionView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;
        /// <summary>
        /// Inside this class the name CharacterPanelView resolves to the nested type declared
        /// below, not to the top-level RENSAREN.Client.UserInterface.CharacterPanelView, because a
        /// nested type hides a same-named type of the enclosing namespace. The
        /// CharacterSelectionView qualifier makes that choice explicit.
        /// </summary>
        private CharacterSelectionView.CharacterPanelView mCharacterPanel;
        private CharacterSelectionView.CharacterDetailsAnchorView mCharacterDetailsAnchor;

        /// <summary>
        /// Both sub-access lookups are dereferenced immediately, so the object must carry a
        /// CodeAccess that resolves CharacterPanel and CharacterDetailsAnchor before this view can
        /// exist.
        /// </summary>
        public CharacterSelectionView(UnityEngine.GameObject instance)
        {
            this.mCodeAccess = instance.GetComponent<CodeAccess>();
            this.mCharacterPanel = new CharacterSelectionView.CharacterPanelView(this.mCodeAccess.GetSubAccess("CharacterPanel").gameObject);
            this.mCharacterDetailsAnchor = new CharacterSelectionView.CharacterDetailsAnchorView(this.mCodeAccess.GetSubAccess("CharacterDetailsAnchor").gameObject);
        }

        /// <summary>
        /// Loads from the UI/MainMenu folder and instantiates a new copy on every call before
        /// wrapping it.
        /// </summary>
        public CharacterSelectionView()
          : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/MainMenu/CharacterSelection")))
        {
        }

        public UnityEngine.GameObject gameObject
        {
            get
            {
                return this.mCodeAccess.gameObject;
            }
        }

        public JANButton StartCampaignButton
        {
            get
            {
                return this.mCodeAccess.GetComponent<JANButton>("StartCampaignButton");
            }
        }

        public MultipleToggleGroup CharacterScreenPanel
        {
            get
            {
                return this.mCodeAccess.GetComponent<MultipleToggleGroup>("CharacterScreenPanel");
            }
        }

        public ITextMeshProUGUIAccess StartCampaingText
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("StartCampaingText");
            }
        }

        public JANButton BackButton
        {
            get
            {
                return this.mCodeAccess.GetComponent<JANButton>("BackButton");
            }
        }

        public ITextMeshProUGUIAccess BackText
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("BackText");
            }
        }

        public ITextMeshProUGUIAccess Title
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Title");
            }
        }

        /// <summary>
        /// Returns the single wrapper made in the constructor, so this view covers one
        /// CharacterPanel sub-object, not a list of them.
        /// </summary>
        public CharacterSelectionView.CharacterPanelView CharacterPanel
        {
            get
            {
                return this.mCharacterPanel;
            }
        }

        public CharacterSelectionView.CharacterDetailsAnchorView CharacterDetailsAnchor
        {
            get
            {
                return this.mCharacterDetailsAnchor;
            }
        }

        /// <summary>
        /// Bound to the CharacterPanel sub-object. Its five component properties resolve keys in
        /// that object's CodeAccess, which is separate from the selection screen's root.
        /// </summary>
        public class CharacterPanelView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public CharacterPanelView(UnityEngine.GameObject instance)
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

            public JANToggle Toggle
            {
                get
                {
                    return this.mCodeAccess.GetComponent<JANToggle>("Toggle");
                }
            }

            public ITextMeshProUGUIAccess Name
            {
                get
                {
                    return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Name");
                }
            }

            public UnityEngine.UI.Image Image
            {
                get
                {
                    return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("Image");
                }
            }

            public ITextMeshProUGUIAccess InfoText
            {
                get
                {
                    return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("InfoText");
                }
            }

            public UIEventHandlers UIEventHandlers
            {
                get
                {
                    return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
                }
            }
        }

        /// <summary>
        /// Exposes only the GameObject of the CharacterDetailsAnchor sub-object, so callers get a
        /// handle to that object and nothing else through this view.
        /// </summary>
        public class CharacterDetailsAnchorView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public CharacterDetailsAnchorView(UnityEngine.GameObject instance)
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
