/*
 * Assembles the EULA screen from five panel logic objects, attaching each to an anchor that
 * logicRoot creates, and later wires their data together. The constructor creates four anchors for
 * five panels, so the scroll panel and the background dragger share one anchor, and Panels and
 * Anchors list them in creation order. SetData casts the content once and passes objects from one
 * panel into another: the scroll bar and the accept button go to the scroll panel, and its
 * draggable panel goes to the background dragger. Closing goes through the EULA panel's
 * continuation, which hides this whole scene and then disposes it.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenEulaPanel;
using RENSAREN.Client.Interfaces.UserInterface.EulaBackgroundDraggerPanel;
using RENSAREN.Client.Interfaces.UserInterface.EulaPanel;
using RENSAREN.Client.Interfaces.UserInterface.ScrollEulaPanel;
using RENSAREN.Client.Interfaces.UserInterface.ScrollEulaScrollBarPanel;
using RENSAREN.Client.UserInterface.BlackScreenEulaPanel;
using RENSAREN.Client.UserInterface.EulaBackgroundDraggerPanel;
using RENSAREN.Client.UserInterface.EulaPanel;
using RENSAREN.Client.UserInterface.ScrollEulaPanel;
using RENSAREN.Client.UserInterface.ScrollEulaScrollBarPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.EulaScene
{
	public class EulaSceneLogic : ABaseUserInterfaceScene, Interfaces.UserInterface.EulaScene.IEulaScene
	{
		public IAnchorWrapper Anchor_Eula0 { get; private set; }
		public IAnchorWrapper Anchor_BlackScreen1 { get; private set; }
		public IAnchorWrapper Anchor_ScrollEula2 { get; private set; }
		public IAnchorWrapper Anchor_ScrollEulaScrollBar3 { get; private set; }
		public Interfaces.UserInterface.EulaPanel.IEulaPanel EulaPanel { get; private set; }
		public IBlackScreenEulaPanel BlackScreenEulaPanel { get; private set; }
		public IScrollEulaPanel ScrollEulaPanel { get; private set; }
		public IEulaBackgroundDraggerPanel EulaBackgroundDraggerPanel { get; private set; }
		public IScrollEulaScrollBarPanel ScrollEulaScrollBarPanel { get; private set; }
		/// <summary>
		/// Yields the five panels, including the two that share Anchor_ScrollEula2, which is why
		/// Anchors yields only four entries.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return EulaPanel;
				yield return BlackScreenEulaPanel;
				yield return ScrollEulaPanel;
				yield return EulaBackgroundDraggerPanel;
				yield return ScrollEulaScrollBarPanel;
			}
		}
		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_Eula0;
				yield return Anchor_BlackScreen1;
				yield return Anchor_ScrollEula2;
				yield return Anchor_ScrollEulaScrollBar3;
			}
		}
		/// <summary>
		/// Each block follows the same order: create the anchor, store the panel, attach it, and
		/// only then rewrite the attached panel's position while keeping its X and Y.
		/// </summary>
		public EulaSceneLogic(ILogicRoot logicRoot, Interfaces.UserInterface.EulaPanel.IEulaPanel eulapanel, IBlackScreenEulaPanel blackscreeneulapanel, IScrollEulaPanel scrolleulapanel, IEulaBackgroundDraggerPanel eulabackgrounddraggerpanel, IScrollEulaScrollBarPanel scrolleulascrollbarpanel)
			: base(logicRoot)
		{
			Anchor_Eula0 = logicRoot.CreateAnchor ("Anchor_Eula0", UIAnchor.Side.Center, new Vector2 (0, 0), new Vector2 (0, 0), null, 0f);
			EulaPanel = eulapanel;
			logicRoot.AttachPanelToAnchor (EulaPanel, Anchor_Eula0);
			EulaPanel.Position = new Vector3 (EulaPanel.Position.x, EulaPanel.Position.y, 0); //Fixes the Z offset of child objects.
			      
			Anchor_BlackScreen1 = logicRoot.CreateAnchor ("Anchor_BlackScreen1", UIAnchor.Side.Center, new Vector2 (0, 0), new Vector2 (0, 0), null, 0f);
			BlackScreenEulaPanel = blackscreeneulapanel;
			logicRoot.AttachPanelToAnchor (BlackScreenEulaPanel, Anchor_BlackScreen1);
			BlackScreenEulaPanel.Position = new Vector3 (BlackScreenEulaPanel.Position.x, BlackScreenEulaPanel.Position.y, 0); //Fixes the Z offset of child objects.
			      
			// This is the same centred anchor as the two above except for a nonzero second vector,
			// and two panels are attached to it.
			Anchor_ScrollEula2 = logicRoot.CreateAnchor ("Anchor_ScrollEula2", UIAnchor.Side.Center, new Vector2 (0, 0), new Vector2 (-10, 0), null, 0f);
			ScrollEulaPanel = scrolleulapanel;
			logicRoot.AttachPanelToAnchor (ScrollEulaPanel, Anchor_ScrollEula2);
			ScrollEulaPanel.Position = new Vector3 (ScrollEulaPanel.Position.x, ScrollEulaPanel.Position.y, 0); //Fixes the Z offset of child objects.
			      
			// No new anchor is created here, so the background dragger is positioned by the scroll
			// panel's anchor.
			EulaBackgroundDraggerPanel = eulabackgrounddraggerpanel;
			logicRoot.AttachPanelToAnchor (EulaBackgroundDraggerPanel, Anchor_ScrollEula2);
			EulaBackgroundDraggerPanel.Position = new Vector3 (EulaBackgroundDraggerPanel.Position.x, EulaBackgroundDraggerPanel.Position.y, 0); //Fixes the Z offset of child objects.
			      
			// This is the only anchor tied to the top side rather than the centre, and it has a
			// nonzero second vector.
			Anchor_ScrollEulaScrollBar3 = logicRoot.CreateAnchor ("Anchor_ScrollEulaScrollBar3", UIAnchor.Side.Top, new Vector2 (0, 0), new Vector2 (430, -100), null, 0f);
			ScrollEulaScrollBarPanel = scrolleulascrollbarpanel;
			logicRoot.AttachPanelToAnchor (ScrollEulaScrollBarPanel, Anchor_ScrollEulaScrollBar3);
			ScrollEulaScrollBarPanel.Position = new Vector3 (ScrollEulaScrollBarPanel.Position.x, ScrollEulaScrollBarPanel.Position.y, 0); //Fixes the Z offset of child objects.
			      
			InitializeLogic();
		}
		/// <summary>
		/// Builds the default logic class for each panel, constructing each with null, and runs the
		/// full constructor with them.
		/// </summary>
		public EulaSceneLogic(ILogicRoot logicRoot)
			: this(logicRoot, new RENSAREN.Client.UserInterface.EulaPanel.EulaPanelLogic(null), new RENSAREN.Client.UserInterface.BlackScreenEulaPanel.BlackScreenEulaPanelLogic(null), new RENSAREN.Client.UserInterface.ScrollEulaPanel.ScrollEulaPanelLogic(null), new RENSAREN.Client.UserInterface.EulaBackgroundDraggerPanel.EulaBackgroundDraggerPanelLogic(null), new RENSAREN.Client.UserInterface.ScrollEulaScrollBarPanel.ScrollEulaScrollBarPanelLogic(null))
		{
		}
		private void InitializeLogic()
		{
		}
		/// <summary>
		/// content must be an EulaWindowData. The accept button and scroll bar are shared between
		/// the panels, and the panel's continuation runs once the whole scene is hidden and
		/// disposed.
		/// </summary>
		public void SetData(RENSAREN.Core.Compability.Interfaces.Trigger.ITriggerableElement triggerableElement, object content, Interfaces.UserInterface.IUIContext uiContext)
		{
			// Direct cast: content of any other type throws InvalidCastException here, before any
			// panel receives data.
			var data = (Interfaces.Metagameplay.EulaWindowData) content;
			// The continuation combines the panel's action after Dispose, so once the scene is
			// hidden Dispose runs first and the action second; a null action leaves just Dispose.
			EulaPanel.SetData(data, triggerableElement, action => Utilities.UserInterfaceBaseExtensions.HideAndExecute(this, Dispose + action), uiContext);
			BlackScreenEulaPanel.SetData(uiContext);
			ScrollEulaScrollBarPanel.SetData(uiContext);
			// Runs after the scroll bar panel's SetData and reads its ScrollBar along with the
			// EULA panel's Button.
			ScrollEulaPanel.SetData(data, ScrollEulaScrollBarPanel.ScrollBar, EulaPanel.Button, uiContext);
			// Reads ScrollEulaPanel's DraggablePanel, so this call comes after the scroll panel
			// has its data.
			EulaBackgroundDraggerPanel.SetData(ScrollEulaPanel.DraggablePanel, uiContext);
		}
	}
}
