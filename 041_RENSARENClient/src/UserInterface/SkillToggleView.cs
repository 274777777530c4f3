/*
 * Wraps one instance of the skill toggle prefab, built either by cloning it from Resources or
 * around an existing GameObject. Both paths end in a single CodeAccess read off the root, and each
 * property then asks it for a component by string key on every access. Its members follow the
 * skill button's, but it adds toggle images and an icon text and has no colour-over-time parts or
 * button image.
 */
using UnityEngine;
using System;
using Codify;

namespace RENSAREN.Client.UserInterface
{
    public class SkillToggleView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;

        public SkillToggleView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
        }

        /// <summary>
        /// The clone is placed at the scene root with no parent, and the caller must destroy it,
        /// because nothing in this class does.
        /// </summary>
        public SkillToggleView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Combat/SkillToggle")))
        {

        }

        public GameObject gameObject
        {
            get { return mCodeAccess.gameObject; }
        }
        /// <summary>
        /// No property caches its result, so reading one inside a per-frame loop repeats the keyed
        /// lookup each time; keep the returned component in a local when it is used often.
        /// </summary>
        public UnityEngine.UI.Image Icon
        {
            get { return mCodeAccess.GetComponent<UnityEngine.UI.Image>("Icon");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess Text
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("Text");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess ActionCostText
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("ActionCostText");	 }
        }
        public UnityEngine.RectTransform Anchor_Left
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("Anchor_Left");	 }
        }
        public UnityEngine.RectTransform Anchor_Right
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("Anchor_Right");	 }
        }
        public Dalvevio.Unity.UnityUI.UIEventHandlers UIEventHandlers
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.UnityUI.UIEventHandlers>("UIEventHandlers");	 }
        }
        public Dalvevio.Unity.UnityUI.ToggleImages ToggleImages
        {
            // ToggleImages is fetched by its own key, separate from Icon, so both can be reached
            // on the same toggle.
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.UnityUI.ToggleImages>("ToggleImages");	 }
        }
        public UnityEngine.RectTransform ToolTip
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("ToolTip");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess IconText
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("IconText");	 }
        }
    }
}
