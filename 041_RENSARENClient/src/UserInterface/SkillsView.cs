/*
 * Wraps one instance of the combat skills panel and gives typed access to its parts at two levels.
 * The constructor reads the root CodeAccess, then asks it for twelve named sub-accesses and wraps
 * the GameObject of each in a nested view class that reads its own CodeAccess the same way. Those
 * twelve wrappers are built once and returned from fields. The panel's direct components, such as
 * the four toggle groups, the description texts and the anchors, are looked up by string key on
 * every read. The parameterless constructor clones the prefab from Resources before this wiring
 * runs.
 */
using UnityEngine;
using System;
using Codify;

namespace RENSAREN.Client.UserInterface
{
    public class SkillsView : ICodifiedGameObject, ICodifiedPrefab
    {
        /// <summary>
        /// Root access for the panel; it is assigned first in the constructor because every
        /// sub-view is found through it.
        /// </summary>
        private CodeAccess mCodeAccess;
        /// <summary>
        /// The twelve sub-view fields are filled once in the constructor and have no setters, so
        /// each keeps pointing at the child found at build time for the life of this wrapper.
        /// </summary>
        private ConfirmButtonView mConfirmButton;
        private ActionPointView mActionPoint;
        private RagePointView mRagePoint;
        private StanceSkillGroupView mStanceSkillGroup;
        private StanceSpacingView mStanceSpacing;
        private APSkillGroupView mAPSkillGroup;
        private APSpacingView mAPSpacing;
        private RageSkillGroupView mRageSkillGroup;
        private RageSpacingView mRageSpacing;
        private EndTurnSkillGroupView mEndTurnSkillGroup;
        private EndTurnSpacingView mEndTurnSpacing;
        private IndicatorPanelView mIndicatorPanel;

        public SkillsView(GameObject instance)
        {
            // Must run before the lines below, which all go through mCodeAccess; if the root has
            // no CodeAccess, the first GetSubAccess call fails and no sub-view is built.
            mCodeAccess = instance.GetComponent<CodeAccess>();
            // Each line asks for a sub-access by name, takes its GameObject and passes it to the
            // nested view, whose constructor reads the CodeAccess off that object again. If
            // GetSubAccess yields null for a name, reading gameObject throws, construction stops
            // at that line and no SkillsView is returned.
            mConfirmButton = new ConfirmButtonView(mCodeAccess.GetSubAccess("ConfirmButton").gameObject);
            mActionPoint = new ActionPointView(mCodeAccess.GetSubAccess("ActionPoint").gameObject);
            mRagePoint = new RagePointView(mCodeAccess.GetSubAccess("RagePoint").gameObject);
            mStanceSkillGroup = new StanceSkillGroupView(mCodeAccess.GetSubAccess("StanceSkillGroup").gameObject);
            mStanceSpacing = new StanceSpacingView(mCodeAccess.GetSubAccess("StanceSpacing").gameObject);
            mAPSkillGroup = new APSkillGroupView(mCodeAccess.GetSubAccess("APSkillGroup").gameObject);
            mAPSpacing = new APSpacingView(mCodeAccess.GetSubAccess("APSpacing").gameObject);
            mRageSkillGroup = new RageSkillGroupView(mCodeAccess.GetSubAccess("RageSkillGroup").gameObject);
            mRageSpacing = new RageSpacingView(mCodeAccess.GetSubAccess("RageSpacing").gameObject);
            mEndTurnSkillGroup = new EndTurnSkillGroupView(mCodeAccess.GetSubAccess("EndTurnSkillGroup").gameObject);
            mEndTurnSpacing = new EndTurnSpacingView(mCodeAccess.GetSubAccess("EndTurnSpacing").gameObject);
            // Built last, but the order among these twelve lines carries no dependency, as each
            // nested constructor only reads its own object.
            mIndicatorPanel = new IndicatorPanelView(mCodeAccess.GetSubAccess("IndicatorPanel").gameObject);
        }

        /// <summary>
        /// Clones the panel prefab from Resources and runs the wiring above on the clone, so all
        /// twelve sub-views exist as soon as this returns. The clone has no parent, and this class
        /// never destroys it.
        /// </summary>
        public SkillsView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Combat/Skills")))
        {

        }

        public GameObject gameObject
        {
            get { return mCodeAccess.gameObject; }
        }
        /// <summary>
        /// The four ToggleGroup properties for AP, rage, stance and end turn use separate keys. A
        /// Unity ToggleGroup keeps at most one of its toggles on at a time, so a choice in one
        /// group does not switch off toggles in another.
        /// </summary>
        public UnityEngine.UI.ToggleGroup APToggleGroup
        {
            get { return mCodeAccess.GetComponent<UnityEngine.UI.ToggleGroup>("APToggleGroup");	 }
        }
        /// <summary>
        /// The description block is reached through several keyed parts: this group, the canvas
        /// entry, the title, the AP and rage displays and the description text. Each is a fresh
        /// lookup, so code filling the block in one pass pays one lookup per read.
        /// </summary>
        public UnityEngine.RectTransform SkillsDescriptionGroup
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("SkillsDescriptionGroup");	 }
        }
        /// <summary>
        /// The component type asked for under this key is CanvasRenderer, and that is the type
        /// callers receive.
        /// </summary>
        public UnityEngine.CanvasRenderer SkillsDescriptionCanvasGroup
        {
            get { return mCodeAccess.GetComponent<UnityEngine.CanvasRenderer>("SkillsDescriptionCanvasGroup");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess SkillTitle
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("SkillTitle");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess APDisplay
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("APDisplay");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess RageDisplay
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("RageDisplay");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess SkillDescription
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("SkillDescription");	 }
        }
        /// <summary>
        /// Bullet, aim and overwatch each have a RectTransform group here and a matching name text
        /// further down, all under separate keys, so showing a group and setting its name are two
        /// independent steps.
        /// </summary>
        public UnityEngine.RectTransform BulletGroup
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("BulletGroup");	 }
        }
        public UnityEngine.RectTransform AimGroup
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("AimGroup");	 }
        }
        public UnityEngine.RectTransform OverwatchGroup
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("OverwatchGroup");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess OverwatchName
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("OverwatchName");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess BulletName
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("BulletName");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess AimName
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("AimName");	 }
        }
        public UnityEngine.UI.ToggleGroup RageToggleGroup
        {
            get { return mCodeAccess.GetComponent<UnityEngine.UI.ToggleGroup>("RageToggleGroup");	 }
        }
        public UnityEngine.UI.ToggleGroup StanceToggleGroup
        {
            get { return mCodeAccess.GetComponent<UnityEngine.UI.ToggleGroup>("StanceToggleGroup");	 }
        }
        public UnityEngine.UI.ToggleGroup EndTurnToggleGroup
        {
            get { return mCodeAccess.GetComponent<UnityEngine.UI.ToggleGroup>("EndTurnToggleGroup");	 }
        }
        /// <summary>
        /// SkillBar and PassiveBoniAnchor are plain RectTransforms; nothing in this class places
        /// anything under them.
        /// </summary>
        public UnityEngine.RectTransform SkillBar
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("SkillBar");	 }
        }
        public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess Target
        {
            get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("Target");	 }
        }
        public UnityEngine.RectTransform PassiveBoniAnchor
        {
            get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("PassiveBoniAnchor");	 }
        }
        /// <summary>
        /// The sub-view properties from here on return the fields set in the constructor, so
        /// repeated reads give the same wrapper object, unlike the keyed lookups above, which run
        /// again on each read.
        /// </summary>
        public ConfirmButtonView ConfirmButton
        {
            get { return mConfirmButton; }
        }
        public ActionPointView ActionPoint
        {
            get { return mActionPoint; }
        }
        public RagePointView RagePoint
        {
            get { return mRagePoint; }
        }
        public StanceSkillGroupView StanceSkillGroup
        {
            get { return mStanceSkillGroup; }
        }
        public StanceSpacingView StanceSpacing
        {
            get { return mStanceSpacing; }
        }
        public APSkillGroupView APSkillGroup
        {
            get { return mAPSkillGroup; }
        }
        public APSpacingView APSpacing
        {
            get { return mAPSpacing; }
        }
        public RageSkillGroupView RageSkillGroup
        {
            get { return mRageSkillGroup; }
        }
        public RageSpacingView RageSpacing
        {
            get { return mRageSpacing; }
        }
        public EndTurnSkillGroupView EndTurnSkillGroup
        {
            get { return mEndTurnSkillGroup; }
        }
        public EndTurnSpacingView EndTurnSpacing
        {
            get { return mEndTurnSpacing; }
        }
        public IndicatorPanelView IndicatorPanel
        {
            get { return mIndicatorPanel; }
        }

        /// <summary>
        /// Wraps the confirm button child. Like every nested view, it has only the GameObject
        /// constructor and does not implement ICodifiedPrefab, so it has no prefab path of its own
        /// and is built from a child the panel hands it.
        /// </summary>
        public class ConfirmButtonView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            /// <summary>
            /// The given child must carry its own CodeAccess, separate from the panel's; the keys
            /// below are asked of that child access, not of the root.
            /// </summary>
            public ConfirmButtonView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess Text
            {
                get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("Text");	 }
            }
            public Dalvevio.Unity.UnityUI.UIEventHandlers UIEventHandlers
            {
                get { return mCodeAccess.GetComponent<Dalvevio.Unity.UnityUI.UIEventHandlers>("UIEventHandlers");	 }
            }
            /// <summary>
            /// The same confirm child exposes both a Button and UIEventHandlers under separate
            /// keys, so each can be reached without the other.
            /// </summary>
            public UnityEngine.UI.Button Button
            {
                get { return mCodeAccess.GetComponent<UnityEngine.UI.Button>("Button");	 }
            }
            /// <summary>
            /// The blink tween is fetched as a LoopBlinkTween by key and, like the other members,
            /// is looked up again on every read.
            /// </summary>
            public Dalvevio.Unity.UnityUI.LoopBlinkTween BlinkTween
            {
                get { return mCodeAccess.GetComponent<Dalvevio.Unity.UnityUI.LoopBlinkTween>("BlinkTween");	 }
            }
        }

        /// <summary>
        /// Wraps the action point child and exposes only its Image; RagePointView below has the
        /// same shape and differs only in which sub-access the panel passes in.
        /// </summary>
        public class ActionPointView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public ActionPointView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            public UnityEngine.UI.Image Image
            {
                get { return mCodeAccess.GetComponent<UnityEngine.UI.Image>("Image");	 }
            }
        }

        /// <summary>
        /// Same shape as ActionPointView; the panel builds it from the RagePoint sub-access.
        /// </summary>
        public class RagePointView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public RagePointView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            public UnityEngine.UI.Image Image
            {
                get { return mCodeAccess.GetComponent<UnityEngine.UI.Image>("Image");	 }
            }
        }

        /// <summary>
        /// Wraps the stance skill group child. The AP, rage and end turn group views below have the
        /// same single RectTransform member and differ only in which child the panel hands them.
        /// </summary>
        public class StanceSkillGroupView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public StanceSkillGroupView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            public UnityEngine.RectTransform RectTransform
            {
                get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("RectTransform");	 }
            }
        }

        /// <summary>
        /// The spacing views expose nothing but the GameObject, so callers can only act on the
        /// object itself, for example by activating or deactivating it; the other three spacing
        /// views are built the same way.
        /// </summary>
        public class StanceSpacingView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public StanceSpacingView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
        }

        /// <summary>
        /// Same shape as StanceSkillGroupView, built from the APSkillGroup sub-access.
        /// </summary>
        public class APSkillGroupView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public APSkillGroupView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            public UnityEngine.RectTransform RectTransform
            {
                get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("RectTransform");	 }
            }
        }

        /// <summary>
        /// Same shape as StanceSpacingView, built from the APSpacing sub-access; only its
        /// GameObject is reachable.
        /// </summary>
        public class APSpacingView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public APSpacingView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
        }

        /// <summary>
        /// Same shape as StanceSkillGroupView, built from the RageSkillGroup sub-access.
        /// </summary>
        public class RageSkillGroupView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public RageSkillGroupView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            public UnityEngine.RectTransform RectTransform
            {
                get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("RectTransform");	 }
            }
        }

        /// <summary>
        /// Same shape as StanceSpacingView, built from the RageSpacing sub-access.
        /// </summary>
        public class RageSpacingView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public RageSpacingView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
        }

        /// <summary>
        /// Same shape as StanceSkillGroupView, built from the EndTurnSkillGroup sub-access.
        /// </summary>
        public class EndTurnSkillGroupView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public EndTurnSkillGroupView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            public UnityEngine.RectTransform RectTransform
            {
                get { return mCodeAccess.GetComponent<UnityEngine.RectTransform>("RectTransform");	 }
            }
        }

        /// <summary>
        /// Same shape as StanceSpacingView, built from the EndTurnSpacing sub-access.
        /// </summary>
        public class EndTurnSpacingView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public EndTurnSpacingView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
        }

        /// <summary>
        /// Wraps the indicator panel child; its one Text member is looked up by key each time it is
        /// read.
        /// </summary>
        public class IndicatorPanelView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public IndicatorPanelView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            /// <summary>
            /// The key "Text" is asked of this child's own CodeAccess, so it does not clash with
            /// the ConfirmButtonView member of the same name.
            /// </summary>
            public Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess Text
            {
                get { return mCodeAccess.GetComponent<Dalvevio.Unity.ThirdPartyIntegration.ITextMeshProUGUIAccess>("Text");	 }
            }
        }
    }
}
