/*
 * Puts a black screen panel and the unlock window panel together on one anchor at the screen
 * centre. The constructor creates the anchor and attaches the black screen first, then the unlock
 * panel. After each attachment it keeps that panel's x and y and sets z to 0. Panels and Anchors
 * yield these same objects. SetData passes its arguments only to the unlock panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.UnlockWindowPanel;
using RENSAREN.Client.Interfaces.UserInterface.UnlockWindowScene;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using System.Collections.Generic;
using UnityEngine;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;


namespace RENSAREN.Client.UserInterface.UnlockWindowScene 
{
	public class UnlockWindowSceneLogic:ABaseUserInterfaceScene, IUnlockWindowScene
	{

		public IAnchorWrapper Anchor_UnlockWindow0{get;private set;}
		public IBlackScreenPanel BlackScreenPanel{get;private set;}
		public IUnlockWindowPanel UnlockWindowPanel{get;private set;}

		/// <summary>
		/// Builds both panels itself, each with a null asset bundle.
		/// </summary>
		public UnlockWindowSceneLogic(ILogicRoot logicRoot)
			: this(logicRoot, new Client.UserInterface.BlackScreenPanel.BlackScreenPanelLogic(null), new Client.UserInterface.UnlockWindowPanel.UnlockWindowPanelLogic(null))
		{
		}

		public UnlockWindowSceneLogic(ILogicRoot logicRoot, IBlackScreenPanel blackscreenpanel, IUnlockWindowPanel unlockwindowpanel)
			: base(logicRoot)
		{
			// A centre anchor with zero offsets, so both panels share the same screen origin.
			Anchor_UnlockWindow0 = logicRoot.CreateAnchor("Anchor_UnlockWindow0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			BlackScreenPanel = blackscreenpanel;
			logicRoot.AttachPanelToAnchor(BlackScreenPanel, Anchor_UnlockWindow0);
			// Runs after attaching, so the x and y set by the attachment are kept and only z is
			// forced to 0.
			BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0);
			UnlockWindowPanel = unlockwindowpanel;
			logicRoot.AttachPanelToAnchor(UnlockWindowPanel, Anchor_UnlockWindow0);
			UnlockWindowPanel.Position = new Vector3(UnlockWindowPanel.Position.x, UnlockWindowPanel.Position.y, 0);
			InitializeLogic();
		}

		private void InitializeLogic()
		{
		}
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				// Yields panels in the order they were attached, black screen first.
				yield return BlackScreenPanel;
				yield return UnlockWindowPanel;
			}
		}
		
		public override IEnumerable<IAnchorWrapper> Anchors
		{
		    get
		    {
                yield return Anchor_UnlockWindow0;
		    }
		}

		public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
		{
			// The black screen receives no data. The unlock panel checks the content and throws
			// for anything other than UnlockWindowData.
			UnlockWindowPanel.SetData(triggerableElement, content, uiContext);
		}
	}
}
