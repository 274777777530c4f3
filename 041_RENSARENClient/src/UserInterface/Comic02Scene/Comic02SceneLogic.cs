/*
 * Builds a comic scene that hangs a background panel and a comic panel on one centered anchor,
 * creates four more anchors, and steps the comic panel through numbered steps. The constructor
 * attaches the panels to the logic root. SetData must then be called with a ComicData; it passes
 * the spoken texts and trigger callback to the comic panel, binds its two buttons and shows the
 * current step. After that, clicks advance a step counter and the skip button jumps to a fixed
 * step, both through DoCurrentStep.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Comic01BackgroundPanel;
using RENSAREN.Client.UserInterface.Comic02Panel;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.Comic01BackgroundPanel;
using RENSAREN.Client.Interfaces.UserInterface.Comic02Panel;
using RENSAREN.Client.Interfaces.UserInterface.Comic02Scene;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using UnityEngine;
using Dalvevio.Unity.NGUI.Internal;

namespace RENSAREN.Client.UserInterface.Comic02Scene
{
    public class Comic02SceneLogic : ABaseUserInterfaceScene, IComic02Scene
	{
		public IAnchorWrapper Anchor_Comic020 { get; private set; }
		public IAnchorWrapper Comic_02_011 { get; private set; }
		public IAnchorWrapper Comic_02_022 { get; private set; }
		public IAnchorWrapper Comic_02_033 { get; private set; }
		public IAnchorWrapper Comic_02_044 { get; private set; }
		private IComic01BackgroundPanel mComic01BackgroundPanel;
		public IComic01BackgroundPanel Comic01BackgroundPanel { 
			get
			{
				return this.mComic01BackgroundPanel;
			} 
			private set
			{
				this.mComic01BackgroundPanel = value;
			} 
		}
		private IComic02Panel mComic02Panel;
		public IComic02Panel Comic02Panel { 
			get
			{
				return this.mComic02Panel;
			} 
			private set
			{
				this.mComic02Panel = value;
			} 
		}
		
		/// <summary>
		/// Yields the background panel before the comic panel, the same order in which the
		/// constructor attaches them to Anchor_Comic020.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return Comic01BackgroundPanel;
				yield return Comic02Panel;
			}
		}

		/// <summary>
		/// Yields all five anchors, starting with the one both panels are attached to.
		/// </summary>
		public override IEnumerable<IAnchorWrapper> Anchors {
			get {
				yield return Anchor_Comic020;
				yield return Comic_02_011;
				yield return Comic_02_022;
				yield return Comic_02_033;
				yield return Comic_02_044;
			}
		}
        /// <summary>
        /// Builds default logic for both panels and hands it to the main constructor.
        /// </summary>
        public Comic02SceneLogic(ILogicRoot logicRoot) : this(logicRoot, new Comic01BackgroundPanelLogic(null), new Comic02PanelLogic(null)){
		}
		private readonly BindingRepository mBindings = new BindingRepository();

        public Comic02SceneLogic(ILogicRoot logicRoot, IComic01BackgroundPanel comic01backgroundpanel, IComic02Panel comic02panel)
            : base(logicRoot)
        {
			Anchor_Comic020 = logicRoot.CreateAnchor("Anchor_Comic020", UIAnchor.Side.Center, new Vector2(0f,0f), new Vector2(0f,0f), null, 0f);
			Comic01BackgroundPanel = comic01backgroundpanel;
			logicRoot.AttachPanelToAnchor(Comic01BackgroundPanel, Anchor_Comic020);
			// Keeps the panel's x and y but sets z to 0 once it is attached to the anchor.
			Comic01BackgroundPanel.Position = new Vector3(Comic01BackgroundPanel.Position.x, Comic01BackgroundPanel.Position.y, 0);
			Comic02Panel = comic02panel;
			logicRoot.AttachPanelToAnchor(Comic02Panel, Anchor_Comic020);
			Comic02Panel.Position = new Vector3(Comic02Panel.Position.x, Comic02Panel.Position.y, 0);
			Comic_02_011 = logicRoot.CreateAnchor("Comic_02_011", UIAnchor.Side.Center, new Vector2(0f,0f), new Vector2(0f,0f), null, 0f);
			Comic_02_022 = logicRoot.CreateAnchor("Comic_02_022", UIAnchor.Side.BottomRight, new Vector2(0f,0f), new Vector2(0f,0f), null, 0f);
			Comic_02_033 = logicRoot.CreateAnchor("Comic_02_033", UIAnchor.Side.Center, new Vector2(0f,0f), new Vector2(0f,0f), null, 0f);
			Comic_02_044 = logicRoot.CreateAnchor("Comic_02_044", UIAnchor.Side.Bottom, new Vector2(0f,0f), new Vector2(0f,0f), null, 0f);
			InitializeLogic();
		}

		/// <summary>
		/// Releases the button bindings before the base scene is disposed.
		/// </summary>
		public override void Dispose ()
		{
			mBindings.Dispose();
			base.Dispose();
		}

		private void InitializeLogic()
		{
		}
		private ComicData mContent;
		/// <summary>
		/// Starts at 0, so the first SetData shows step 0; only OnClick changes it.
		/// </summary>
		private int mCurrentStep;
		public void SetData (ITriggerableElement triggerableElement, object content, IUIContext uiContext)
		{
			// Anything that is not a ComicData, including null, makes the cast yield null, so the
			// method throws before any panel or binding is touched.
			mContent = content as ComicData;
			if (mContent == null)
				throw new InvalidOperationException("Content is null or invalid!");
			Comic02Panel.SetData (mContent.SpokenTexts, triggerableElement, mContent.TriggerCallback, uiContext);
			mBindings.Click (Comic02Panel.Button, OnClick);
			mBindings.Click (Comic02Panel.SkipButton, OnSkip);
			// Both click handlers are added before Initialize is called on the repository.
			mBindings.Initialize();
			DoCurrentStep(mCurrentStep);
		}
		private void OnSkip()
		{
			// Shows step 99 without changing mCurrentStep, so a later click continues from the old
			// counter value.
			DoCurrentStep(99);
		}
		private void OnClick()
		{
			// Increments the counter first and passes the new value: from step 0, the first click
			// shows step 1 and the second shows step 2.
			DoCurrentStep(mCurrentStep += 1);
		}
		private void DoCurrentStep(int currentStep)
		{
			// Every step change ends here; this scene only forwards the number, and the comic
			// panel decides what each step shows.
			Comic02Panel.ShowCurrentStep (currentStep);
		}
	}
}
