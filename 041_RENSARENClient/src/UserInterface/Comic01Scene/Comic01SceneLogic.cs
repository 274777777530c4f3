/*
 * Sets up a comic scene by creating eight screen anchors and attaching a background panel and a
 * comic panel to the centered first anchor. It then drives the comic panel through numbered steps.
 * After construction, SetData must be called with a ComicData payload. It hands the spoken texts
 * and trigger callback to the comic panel, wires the panel's two buttons and shows the current
 * step. Each press of the main button advances a step counter by one, while the skip button jumps
 * to step 99 without changing that counter.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.Comic01BackgroundPanel;
using RENSAREN.Client.Interfaces.UserInterface.Comic01Panel;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Comic01Scene
{
    public class Comic01SceneLogic : ABaseUserInterfaceScene, Interfaces.UserInterface.Comic01Scene.IComic01Scene
    {
        /// <summary>
        /// The background panel is yielded before the comic panel, so callers enumerating Panels
        /// see them in that order.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return Comic01BackgroundPanel;
                yield return Comic01Panel;
            }
        }

        /// <summary>
        /// All eight anchors are reported. Only Anchor_Comic010 has panels attached in this class.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return this.Anchor_Comic010;
                yield return this.Comic_01_011;
                yield return this.Comic_01_022;
                yield return this.Comic_01_033;
                yield return this.Comic_01_044;
                yield return this.Comic_01_055;
                yield return this.Comic_01_066;
                yield return this.Comic_01_077;
            }
        }

        private ComicData mContent;
        /// <summary>
        /// Starts at the default 0, so the first SetData shows step 0. Only OnClick changes it.
        /// </summary>
        private int mCurrentStep;

        public IAnchorWrapper Anchor_Comic010 { get; private set; }
        public IAnchorWrapper Comic_01_011 { get; private set; }
        public IAnchorWrapper Comic_01_022 { get; private set; }
        public IAnchorWrapper Comic_01_033 { get; private set; }
        public IAnchorWrapper Comic_01_044 { get; private set; }
        public IAnchorWrapper Comic_01_055 { get; private set; }
        public IAnchorWrapper Comic_01_066 { get; private set; }
        public IAnchorWrapper Comic_01_077 { get; private set; }

        /// <summary>
        /// Builds new panel logic instances, each constructed with a null argument, and passes them
        /// to the main constructor.
        /// </summary>
        public Comic01SceneLogic(ILogicRoot logicRoot)
            : this(logicRoot,
            new RENSAREN.Client.UserInterface.Comic01BackgroundPanel.Comic01BackgroundPanelLogic(null),
            new RENSAREN.Client.UserInterface.Comic01Panel.Comic01PanelLogic(null))
        { }

        public IComic01BackgroundPanel Comic01BackgroundPanel { get; private set; }
        public IComic01Panel Comic01Panel { get; private set; }

        /// <summary>
        /// Collects the click bindings added in SetData and is disposed together with the scene.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        public Comic01SceneLogic(
            ILogicRoot logicRoot,
            IComic01BackgroundPanel comic01backgroundpanel,
            IComic01Panel comic01panel)
            : base(logicRoot)
        {
            Anchor_Comic010 = logicRoot.CreateAnchor("Anchor_Comic010", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
            Comic01BackgroundPanel = comic01backgroundpanel;
            logicRoot.AttachPanelToAnchor(Comic01BackgroundPanel, Anchor_Comic010);
            // Keeps the panel's x and y but forces z to 0. The comic panel gets the same treatment
            // below, so both panels share one depth plane.
            this.Comic01BackgroundPanel.Position = new Vector3(this.Comic01BackgroundPanel.Position.x, this.Comic01BackgroundPanel.Position.y, 0);
            Comic01Panel = comic01panel;
            logicRoot.AttachPanelToAnchor(Comic01Panel, Anchor_Comic010);
            this.Comic01Panel.Position = new Vector3(this.Comic01Panel.Position.x, this.Comic01Panel.Position.y, 0);
            // These anchors are created after the panels are attached. Only Comic_01_044 has a
            // non-zero second offset.
            Comic_01_011 = logicRoot.CreateAnchor("Comic_01_011", UIAnchor.Side.TopRight, new Vector2(0, 0), new Vector2(0, 0), null, 0);
            Comic_01_022 = logicRoot.CreateAnchor("Comic_01_022", UIAnchor.Side.BottomRight, new Vector2(0, 0), new Vector2(0, 0), null, 0);
            Comic_01_033 = logicRoot.CreateAnchor("Comic_01_033", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
            Comic_01_044 = logicRoot.CreateAnchor("Comic_01_044", UIAnchor.Side.BottomLeft, new Vector2(0, 0), new Vector2(0, -53), null, 0);
            Comic_01_055 = logicRoot.CreateAnchor("Comic_01_055", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
            Comic_01_066 = logicRoot.CreateAnchor("Comic_01_066", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
            Comic_01_077 = logicRoot.CreateAnchor("Comic_01_077", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);

            InitializeLogic();
        }

        public override void Dispose()
        {
            mBindings.Dispose();
            base.Dispose();
        }

        private void InitializeLogic()
        { }

        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
        {
            // The "as" cast yields null both for null content and for content of another type, so
            // either case throws here.
            mContent = content as ComicData;
            if (mContent == null) throw new InvalidOperationException("Content is null or invalid!");

            this.Comic01Panel.SetData(mContent.SpokenTexts, triggerableElement, mContent.TriggerCallback, uiContext);

            // The handlers are registered first and only take effect once Initialize runs on the
            // repository.
            mBindings.Click(this.Comic01Panel.Button, OnClick);
            mBindings.Click(this.Comic01Panel.SkipButton, OnSkip);

            mBindings.Initialize();

            DoCurrentStep(mCurrentStep);
        }
        
        private void OnSkip()
        {
            // Passes 99 straight to the panel but leaves mCurrentStep untouched. For example, with
            // the counter at 2, skip shows 99 and a later click shows 3.
            DoCurrentStep(99);
        }

        private void OnClick()
        {
            // Pre-increment updates the counter before it is shown, so the first click after
            // SetData shows step 1.
            DoCurrentStep(++mCurrentStep);
        }

        private void DoCurrentStep(int currentStep) 
        {
            // No range check happens here. Every step number is handed to the panel unchanged.
            this.Comic01Panel.ShowCurrentStep(currentStep);
        }
    }
}
