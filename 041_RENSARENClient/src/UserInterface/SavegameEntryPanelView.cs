/*
 * Gives typed access to one save-slot entry from the main-menu prefab: its button, text fields,
 * delete button, content container and two child views. Construction fetches the root CodeAccess,
 * then builds the CoopPartners and Merc child views from named sub-accesses and caches them. Every
 * other property looks its component up by name on each read. The parameterless constructor
 * instantiates a fresh copy of the prefab from Resources and wraps it.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
    public class SavegameEntryPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;

        public SavegameEntryPanelView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
            // Both child views are built here, in this order, right after mCodeAccess is assigned.
            // GetSubAccess depends on that assignment, so it must come first.
            mCoopPartners = new SavegameEntryPanelView.CoopPartnersView(mCodeAccess.GetSubAccess("CoopPartners").gameObject);
            mMerc = new SavegameEntryPanelView.MercView(mCodeAccess.GetSubAccess("Merc").gameObject);
        }

        /// <summary>
        /// Each call creates a new scene object, so a list of save slots built this way holds one
        /// instance per call.
        /// </summary>
        public SavegameEntryPanelView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/MainMenu/SavegameEntryPanel")))
        {
        }

        public GameObject gameObject
        {
            get{ return mCodeAccess.gameObject; }
        }

        public JANButton JANButton
        {
            get{ return mCodeAccess.GetComponent<JANButton>("JANButton"); }
        }

        public ITextMeshProUGUIAccess SavegameLabel
        {
            get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("SavegameLabel"); }
        }

        public ITextMeshProUGUIAccess Progress
        {
            get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Progress"); }
        }

        public ITextMeshProUGUIAccess Difficulty
        {
            get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Difficulty"); }
        }

        public ITextMeshProUGUIAccess Playtime
        {
            get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Playtime"); }
        }

        public ITextMeshProUGUIAccess Timestamp
        {
            get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Timestamp"); }
        }

        /// <summary>
        /// A separate JANButton from the one above, registered under its own name.
        /// </summary>
        public JANButton DeleteButton
        {
            get{ return mCodeAccess.GetComponent<JANButton>("DeleteButton"); }
        }

        public RectTransform SavegameContent
        {
            get{ return mCodeAccess.GetComponent<RectTransform>("SavegameContent"); }
        }

        public ITextMeshProUGUIAccess NewSavegameLabel
        {
            get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("NewSavegameLabel"); }
        }

        private CoopPartnersView mCoopPartners;
        /// <summary>
        /// CoopPartnersView exposes a single Name text, so this child covers one name field, not a
        /// list.
        /// </summary>
        public CoopPartnersView CoopPartners
        {
            get{ return mCoopPartners; }
        }

        private MercView mMerc;
        /// <summary>
        /// Cached like CoopPartners. Only the Portrait image inside it is reached through this
        /// view.
        /// </summary>
        public MercView Merc
        {
            get{ return mMerc; }
        }

        public class CoopPartnersView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public CoopPartnersView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get{ return mCodeAccess.gameObject; }
            }

            public ITextMeshProUGUIAccess Name
            {
                get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Name"); }
            }
        }

        public class MercView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public MercView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get{ return mCodeAccess.gameObject; }
            }

            public Image Portrait
            {
                get{ return mCodeAccess.GetComponent<Image>("Portrait"); }
            }
        }
    }

}
