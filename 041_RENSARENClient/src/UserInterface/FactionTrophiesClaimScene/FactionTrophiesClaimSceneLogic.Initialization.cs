/*
 * Builds a scene of three panels: a black screen on a center anchor, plus a claim title panel and
 * a claim panel that share one top anchor. One constructor creates concrete panel logics. The
 * other accepts any implementations of the panel interfaces, attaches each one to its anchor and
 * sets its z to 0. Panels and Anchors report these in a fixed order, and Dispose releases the
 * stored user input action before the base.
 */
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophyClaimTitlePanel;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophyClaimPanel;
namespace RENSAREN.Client.UserInterface.FactionTrophiesClaimScene {
	public partial class FactionTrophiesClaimSceneLogic {

		#region -= logic instances =-

		public Dalvevio.Unity.Interfaces.Wrapper.IAnchorWrapper Anchor_BlackScreen0 { get; private set; }
		public Dalvevio.Unity.Interfaces.Wrapper.IAnchorWrapper Anchor_FactionTrophyClaim1 { get; private set; }
		public RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel.IBlackScreenPanel BlackScreenPanel { get; private set; }
		public RENSAREN.Client.Interfaces.UserInterface.FactionTrophyClaimTitlePanel.IFactionTrophyClaimTitlePanel FactionTrophyClaimTitlePanel { get; private set; }
		public RENSAREN.Client.Interfaces.UserInterface.FactionTrophyClaimPanel.IFactionTrophyClaimPanel FactionTrophyClaimPanel { get; private set; }
		#endregion

		/// <summary>
		/// Lazy iterator that yields the property values as they are at enumeration time, in the
		/// order black screen, title, claim.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI.IUserInterfaceBase> Panels {
			get {
				yield return BlackScreenPanel;
				yield return FactionTrophyClaimTitlePanel;
				yield return FactionTrophyClaimPanel;
			}
		}

		public override IEnumerable<IAnchorWrapper> Anchors {
			get {
				yield return Anchor_BlackScreen0;
				yield return Anchor_FactionTrophyClaim1;
			}
		}
		/// <summary>
		/// Creates the default panel logics, each with a null argument, and forwards them to the
		/// main constructor.
		/// </summary>
		public FactionTrophiesClaimSceneLogic(Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicRoot logicRoot)
			: this(logicRoot: logicRoot, 
			blackscreenpanel: new RENSAREN.Client.UserInterface.BlackScreenPanel.BlackScreenPanelLogic(null), 
			factiontrophyclaimtitlepanel: new RENSAREN.Client.UserInterface.FactionTrophyClaimTitlePanel.FactionTrophyClaimTitlePanelLogic(null), 
			factiontrophyclaimpanel: new RENSAREN.Client.UserInterface.FactionTrophyClaimPanel.FactionTrophyClaimPanelLogic(null)) {
		}
		public FactionTrophiesClaimSceneLogic(Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicRoot logicRoot,
		RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel.IBlackScreenPanel blackscreenpanel, RENSAREN.Client.Interfaces.UserInterface.FactionTrophyClaimTitlePanel.IFactionTrophyClaimTitlePanel factiontrophyclaimtitlepanel, RENSAREN.Client.Interfaces.UserInterface.FactionTrophyClaimPanel.IFactionTrophyClaimPanel factiontrophyclaimpanel )
			: base(logicRoot) {
			// Both anchors are created with zero vectors, null and 0f. Only their side differs:
			// center here and top for the second anchor.
			Anchor_BlackScreen0 = logicRoot.CreateAnchor( "Anchor_BlackScreen0", UIAnchor.Side.Center, new UnityEngine.Vector2( 0f, 0f ), new UnityEngine.Vector2( 0f, 0f ), null, 0f );
			this.BlackScreenPanel = blackscreenpanel;
			logicRoot.AttachPanelToAnchor( BlackScreenPanel, Anchor_BlackScreen0 );
			// After attaching, only z is set to 0, while x and y keep the panel's current values;
			// the same is done for each panel.
			BlackScreenPanel.Position = new UnityEngine.Vector3( BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0f );
			Anchor_FactionTrophyClaim1 = logicRoot.CreateAnchor( "Anchor_FactionTrophyClaim1", UIAnchor.Side.Top, new UnityEngine.Vector2( 0f, 0f ), new UnityEngine.Vector2( 0f, 0f ), null, 0f );
			this.FactionTrophyClaimTitlePanel = factiontrophyclaimtitlepanel;
			logicRoot.AttachPanelToAnchor( FactionTrophyClaimTitlePanel, Anchor_FactionTrophyClaim1 );
			FactionTrophyClaimTitlePanel.Position = new UnityEngine.Vector3( FactionTrophyClaimTitlePanel.Position.x, FactionTrophyClaimTitlePanel.Position.y, 0f );
			this.FactionTrophyClaimPanel = factiontrophyclaimpanel;
			// The claim panel shares the title panel's anchor rather than getting its own.
			logicRoot.AttachPanelToAnchor( FactionTrophyClaimPanel, Anchor_FactionTrophyClaim1 );
			FactionTrophyClaimPanel.Position = new UnityEngine.Vector3( FactionTrophyClaimPanel.Position.x, FactionTrophyClaimPanel.Position.y, 0f );
			InitializeLogic();
		}

		/// <summary>
		/// Runs last in the main constructor, after all panels are attached, and does nothing.
		/// </summary>
		private void InitializeLogic() {
		}

		public override void Dispose() {
			if (mUserInputAction != null) {
				mUserInputAction.Dispose();
				// Cleared after disposal so that a second Dispose call skips it.
				mUserInputAction = null;
			}
			base.Dispose();
		}

		private void CloseScreen()
		{
			Hide();
		}
	}
}
