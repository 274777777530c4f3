/*
 * Wraps one instance of the skill button prefab and gives typed access to its parts. Either
 * constructor ends by reading the CodeAccess component off the root GameObject. After that, every
 * property asks that CodeAccess for a component by a fixed string key on each read, and nothing is
 * cached here. The parameterless constructor first loads the prefab from Resources and clones it,
 * while the other constructor wraps an object that already exists.
 */
using UnityEngine;
using System;
using Codify;

namespace RENSAREN.Client.UserInterface
{
    public class SkillButtonView : ICodifiedGameObject, ICodifiedPrefab
    {
        /// <summary>
        /// Set once in the constructor and never replaced; if the wrapped object carries no
        /// CodeAccess, every member below fails on its first read.
        /// </summary>
        private CodeAccess mCodeAccess;

        public SkillButtonView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
        }

        /// <summary>
        /// Loads the prefab from the Resources path and clones it into the scene with no parent; if
        /// no asset is at that path, Instantiate throws. Nothing here ever destroys the clone, so
        /// the caller owns it.
        /// </summary>
        public SkillButtonView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Combat/SkillButton")))
        {

        }

        public GameObject gameObject
        {
            // Returns the GameObject that CodeAccess sits on, which is the wrapped instance
            // itself.
            get { return mCodeAccess.gameObject; }
        }
        public Dalvevio.Unity.UnityUI.SelectionStateButtonNoColor SelectionStateButtonNoColor
        {
            // Each key string is a literal kept apart from the property name, so renaming a
            // property leaves the lookup as it was, while editing a string changes which entry is
            // asked for.
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.UnityUI.SelectionStateButtonNoColor>("SelectionStateButtonNoColor");	 }
        }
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
        public UnityEngine.RectTransform Anchor_Top
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("Anchor_Top");	 }
        }
        public UnityEngine.RectTransform Anchor_Bottom
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("Anchor_Bottom");	 }
        }
        public RENSAREN.UnityCommons.LevelDesignScripts.ChangeColorOverTime ChangeColorOverTime
        {
            get { return mCodeAccess.GetComponent<RENSAREN.UnityCommons.LevelDesignScripts.ChangeColorOverTime>("ChangeColorOverTime");	 }
        }
        public UnityEngine.RectTransform ToolTip
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("ToolTip");	 }
        }
        public RENSAREN.UnityCommons.LevelDesignScripts.ChangeColorOverTime IconChangeColorOverTime
        {
            get { return mCodeAccess.GetComponent<RENSAREN.UnityCommons.LevelDesignScripts.ChangeColorOverTime>("IconChangeColorOverTime");	 }
        }
        public UnityEngine.UI.Image ButtonImage
        {
            get { return mCodeAccess.GetComponent<UnityEngine.UI.Image>("ButtonImage");	 }
        }
    }
}
