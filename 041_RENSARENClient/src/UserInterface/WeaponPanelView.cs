/*
 * Wraps an instance of the UI/Combat/WeaponPanel prefab and exposes its images, texts, button and
 * rect transforms. Each getter resolves its component by name through the CodeAccess on the
 * instance root, on every read, so only that CodeAccess reference is kept. The parameterless
 * constructor creates the instance itself; the other wraps one that already exists.
 */
using System;
using Codify;
using Dalvevio.Unity.ThirdPartyIntegration;
using UnityEngine;
using UnityEngine.UI;


namespace RENSAREN.Client.UserInterface
{
    public class WeaponPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        /// <summary>
        /// Taken from the root in the constructor; every property below reads through it.
        /// </summary>
        private CodeAccess mCodeAccess;
        public WeaponPanelView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
        }
        /// <summary>
        /// Loads the prefab from Resources and instantiates a copy before delegating to the
        /// GameObject constructor.
        /// </summary>
        public WeaponPanelView() : this(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("UI/Combat/WeaponPanel")))
        {
        }
        public GameObject gameObject
        {
            get
            {
                return mCodeAccess.gameObject;
            }
        }
        public Image DurabilityIcon
        {
            get
            {
                // Resolved again on each access, so code that uses it often can keep the returned
                // reference.
                return mCodeAccess.GetComponent<Image>("DurabilityIcon");
            }
        }

        public ITextMeshProUGUIAccess AmmoText
        {
            get
            {
                return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("AmmoText");
            }
        }

        public Image AmmoIcon
        {
            get
            {
                return mCodeAccess.GetComponent<Image>("AmmoIcon");
            }
        }

        public ITextMeshProUGUIAccess ItemName
        {
            get
            {
                return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("ItemName");
            }
        }

        public RectTransform Anchor_TopRight
        {
            get
            {
                // Typed as a RectTransform, which gives callers the layout rectangle and, through
                // its gameObject, the object to show or hide.
                return mCodeAccess.GetComponent<RectTransform>("Anchor_TopRight");
            }
        }

        public Image ItemIconTwoSlot
        {
            get
            {
                return mCodeAccess.GetComponent<Image>("ItemIconTwoSlot");
            }
        }

        public Image ItemIcon
        {
            get
            {
                return mCodeAccess.GetComponent<Image>("ItemIcon");
            }
        }

        public ITextMeshProUGUIAccess DMGIconText
        {
            get
            {
                return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("DMGIconText");
            }
        }

        public ITextMeshProUGUIAccess DMGText
        {
            get
            {
                return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("DMGText");
            }
        }

        public RectTransform NoItem
        {
            get
            {
                // Also a RectTransform rather than a graphic, so callers work with the object
                // itself and not with an image or text on it.
                return mCodeAccess.GetComponent<RectTransform>("NoItem");
            }
        }

        public Button Button
        {
            get
            {
                return mCodeAccess.GetComponent<Button>("Button");
            }
        }

        public ITextMeshProUGUIAccess PenText
        {
            get
            {
                return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("PenText");
            }
        }

        public RectTransform PenImage
        {
            get
            {
                return mCodeAccess.GetComponent<RectTransform>("PenImage");
            }
        }

    }
}
