/*
 * Wraps an enemies panel prefab whose root exposes nothing but one nested Entry sub-object. The
 * constructor wraps Entry once. EntryView then gives keyed access to a portrait image, a
 * healthpoints text, a CanvasGroup, UIEventHandlers, a Button and a LoopBlinkTween, each fetched
 * from the Entry sub-object's CodeAccess when read.
 */
using Codify;
using System;
using UnityEngine;
using UnityEngine.UI;
using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
    public class EnemiesPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;
        /// <summary>
        /// A single EntryView built in the constructor. The panel holds exactly one entry wrapper
        /// and returns it from Entry.
        /// </summary>
        private EnemiesPanelView.EntryView mEntry;

        public EnemiesPanelView(UnityEngine.GameObject instance)
        {
            this.mCodeAccess = instance.GetComponent<CodeAccess>();
            // Requires an Entry sub-access on the root at construction time, since its gameObject
            // is read immediately.
            this.mEntry = new EnemiesPanelView.EntryView(this.mCodeAccess.GetSubAccess("Entry").gameObject);
        }

        /// <summary>
        /// Loads the UI/Combat prefab and wraps a newly instantiated copy on each call.
        /// </summary>
        public EnemiesPanelView()
          : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Combat/EnemiesPanel")))
        {
        }

        public UnityEngine.GameObject gameObject
        {
            get
            {
                return this.mCodeAccess.gameObject;
            }
        }

        public EnemiesPanelView.EntryView Entry
        {
            get
            {
                return this.mEntry;
            }
        }

        /// <summary>
        /// Has no prefab-loading constructor. Its public constructor accepts any GameObject, so it
        /// can wrap any object whose CodeAccess carries these keys, not only the one under this
        /// panel.
        /// </summary>
        public class EntryView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public EntryView(UnityEngine.GameObject instance)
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

            public UnityEngine.UI.Image Portrait
            {
                get
                {
                    return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("Portrait");
                }
            }

            public ITextMeshProUGUIAccess Healthpoints
            {
                get
                {
                    return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Healthpoints");
                }
            }

            public CanvasGroup CanvasGroup
            {
                get
                {
                    return this.mCodeAccess.GetComponent<CanvasGroup>("CanvasGroup");
                }
            }

            public UIEventHandlers UIEventHandlers
            {
                get
                {
                    return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
                }
            }

            public UnityEngine.UI.Button Button
            {
                get
                {
                    return this.mCodeAccess.GetComponent<UnityEngine.UI.Button>("Button");
                }
            }

            public LoopBlinkTween BlinkTween
            {
                get
                {
                    return this.mCodeAccess.GetComponent<LoopBlinkTween>("BlinkTween");
                }
            }
        }
    }
}
