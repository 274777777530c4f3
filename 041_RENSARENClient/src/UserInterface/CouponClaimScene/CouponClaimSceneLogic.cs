/*
 * Assembles the coupon-claim scene from three panels. The black-screen panel sits on a centered
 * anchor, while the title panel and the claim panel share one top anchor, and each panel's z
 * position is reset to 0. `SetData` forwards data to all three panels and gives the claim panel
 * this scene's `CloseScene` as its close callback. That callback hides the scene and calls the
 * finish callback once the `Hidden` event fires.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimPanel;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimScene;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimTitlePanel;
using RENSAREN.Client.UserInterface.BlackScreenPanel;
using RENSAREN.Client.UserInterface.CouponClaimPanel;
using RENSAREN.Client.UserInterface.CouponClaimTitlePanel;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.CouponClaimScene
{
	/// <summary>
	/// CouponClaimScene
	/// </summary>
	public class CouponClaimSceneLogic : ABaseUserInterfaceScene, ICouponClaimScene
	{
		public IAnchorWrapper Anchor_BlackScreen0 { get; private set; }
		public IAnchorWrapper Anchor_CouponClaim1 { get; private set; }
		public IBlackScreenPanel BlackScreenPanel { get; private set; }
		public ICouponClaimTitlePanel CouponClaimTitlePanel { get; private set; }
		public ICouponClaimPanel CouponClaimPanel { get; private set; }

		/// <summary>
		/// Yields in a fixed order: black screen, title, claim panel.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return BlackScreenPanel;
				yield return CouponClaimTitlePanel;
				yield return CouponClaimPanel;
			}
		}

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_BlackScreen0;
				yield return Anchor_CouponClaim1;
			}
		}

		/// <summary>
		/// Creates the default panel logic objects, each given null as its source.
		/// </summary>
		public CouponClaimSceneLogic(ILogicRoot logicRoot)
			: this(
				logicRoot,
				new BlackScreenPanelLogic(null),
				new CouponClaimTitlePanelLogic(null),
				new CouponClaimPanelLogic(null)
				) { }

		public CouponClaimSceneLogic(ILogicRoot logicRoot, IBlackScreenPanel blackscreenpanel, ICouponClaimTitlePanel couponclaimtitlepanel, ICouponClaimPanel couponclaimpanel)
			: base(logicRoot)
		{
			Anchor_BlackScreen0 = logicRoot.CreateAnchor("Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f), null, 0.0f);
			BlackScreenPanel = blackscreenpanel;
			logicRoot.AttachPanelToAnchor(BlackScreenPanel, Anchor_BlackScreen0);
			// Only z is reset to 0; the x and y positions set on attachment are kept.
			BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0.00f);
			Anchor_CouponClaim1 = logicRoot.CreateAnchor("Anchor_CouponClaim1", UIAnchor.Side.Top, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f), null, 0.0f);
			CouponClaimTitlePanel = couponclaimtitlepanel;
			logicRoot.AttachPanelToAnchor(CouponClaimTitlePanel, Anchor_CouponClaim1);
			CouponClaimTitlePanel.Position = new Vector3(CouponClaimTitlePanel.Position.x, CouponClaimTitlePanel.Position.y, 0.00f);
			// The claim panel attaches to the same top anchor as the title panel.
			CouponClaimPanel = couponclaimpanel;
			logicRoot.AttachPanelToAnchor(CouponClaimPanel, Anchor_CouponClaim1);
			CouponClaimPanel.Position = new Vector3(CouponClaimPanel.Position.x, CouponClaimPanel.Position.y, 0.00f);

			InitializeLogic();
		}

		private void InitializeLogic()
		{
		}

		/// <summary>
		/// The claim panel closes the scene through CloseScene; the backdrop only covers, it takes
		/// no click, so the rewards cannot be skipped by clicking beside the panel.
		/// </summary>
		public void SetData(Action claimRewards, CouponPackageData couponPackageData, Action onFinished, IUIContext uiContext)
		{
			BlackScreenPanel.SetData(CouponClaimPanel, uiContext);
			CouponClaimTitlePanel.SetData(uiContext);
			// `CloseScene` becomes the claim panel's close action, and `onFinished` later comes
			// back into it as the `onClosed` argument.
			CouponClaimPanel.SetData(claimRewards, couponPackageData, CloseScene, onFinished, uiContext);
		}

		/// <summary>
		/// Hides the scene and runs onClosed once it is hidden.
		/// </summary>
		private void CloseScene(Action onClosed)
		{
			// The handler is declared as null first so the lambda can refer to itself and
			// unsubscribe, which keeps a later `Hidden` event from running `onClosed` again.
			Action onHidden = null;
			onHidden = () =>
			{
				Hidden -= onHidden;
				// A null `onClosed` just hides the scene without a callback.
				if (onClosed != null)
					onClosed();
			};
			// Subscribing before calling `Hide` means that if `Hide` raises `Hidden`
			// synchronously, the handler is already attached.
			Hidden += onHidden;
			Hide();
		}
	}
}
