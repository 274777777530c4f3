/*
 * Builds a coupon scene from two panels, a coupon dialog and a black backdrop, each attached to
 * its own centered anchor with z reset to 0. Panels and Anchors yield them in that order. SetData
 * must follow construction: it gives both panels one shared claiming flag and callbacks that close
 * the scene through CloseScene, which runs a follow-up only after the Hidden event.
 */
using System.Collections.Generic;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface;
using UnityEngine;

using System;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimScene;
using RENSAREN.Client.Interfaces.UserInterface.CouponScene;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.CouponDialogPanel;

namespace RENSAREN.Client.UserInterface.CouponScene
{
	public class CouponSceneLogic : ABaseUserInterfaceScene, ICouponScene
	{
		/// <summary>
		/// Set only by the constructor taking IUIContext; otherwise null, and SetData passes it to
		/// the dialog as is.
		/// </summary>
		private readonly IUIContext mUiContext;
		
		public IAnchorWrapper Anchor_CouponDialog0 { get; private set; }
		public IAnchorWrapper Anchor_BlackScreen1 { get; private set; }
		
		public ICouponDialogPanel CouponDialogPanel { get; private set; }
		public IBlackScreenPanel BlackScreenPanel { get; private set; }	
		
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return CouponDialogPanel;
				yield return BlackScreenPanel;
			}
		}
		public override IEnumerable<IAnchorWrapper> Anchors 
		{
			get
			{
				yield return Anchor_CouponDialog0;
                yield return Anchor_BlackScreen1;
			}
		}
		
		/// <summary>
		/// Builds its own dialog and backdrop logic, each given null.
		/// </summary>
		public CouponSceneLogic(ILogicRoot logicRoot)
			: this(logicRoot, new global::RENSAREN.Client.UserInterface.CouponDialogPanel.CouponDialogPanelLogic(null), new global::RENSAREN.Client.UserInterface.BlackScreenPanel.BlackScreenPanelLogic(null))
		{
		}
		/// <summary>
		/// One flag handed to both panels in SetData, so each sees whether a claim is running.
		/// </summary>
		private readonly IObservableVariable<bool> mIsClaiming = new ObservableBool();
		public CouponSceneLogic(ILogicRoot logicRoot,
		                        ICouponDialogPanel coupondialogpanel,
		                        IBlackScreenPanel blackscreenpanel)
			                        : base(logicRoot)
		{
			Anchor_CouponDialog0 = logicRoot.CreateAnchor("Anchor_CouponDialog0", UIAnchor.Side.Center, new Vector2(0,0), new Vector2(0,10), null, 0);
			CouponDialogPanel = coupondialogpanel;
			logicRoot.AttachPanelToAnchor(CouponDialogPanel, Anchor_CouponDialog0);
			// Keeps the x and y the panel has after attaching and zeroes only z.
			CouponDialogPanel.Position = new Vector3(CouponDialogPanel.Position.x, CouponDialogPanel.Position.y, 0);
			
			Anchor_BlackScreen1 = logicRoot.CreateAnchor("Anchor_BlackScreen1", UIAnchor.Side.Center, new Vector2(0,0), new Vector2(0,0), null, 0);
			BlackScreenPanel = blackscreenpanel;
			logicRoot.AttachPanelToAnchor(BlackScreenPanel, Anchor_BlackScreen1);
			BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0);
			
			
			InitializeLogic();
		}
		
		public CouponSceneLogic(ILogicRoot logicRoot, IUIContext uiContext)
			: this(logicRoot)
		{
			// Runs after the chained constructor, so panel setup and InitializeLogic still see
			// mUiContext as null.
			mUiContext = uiContext;
		}

        private void InitializeLogic()
        {
        }

		/// <summary>
		/// The dialog and the backdrop share the claiming flag; closing without a claim (backdrop
		/// or cancel) still runs onFinished, so the caller's flow goes on.
		/// </summary>
		public void SetData(Func<ICouponClaimScene> createCouponClaimScene, IClientCouponRedeemer clientCouponRedeemer, Action onFinished)
		{
			// The dialog gets CloseScene and onFinished separately, so it chooses what runs after
			// hiding.
			CouponDialogPanel.SetData(createCouponClaimScene, CloseScene, onFinished, clientCouponRedeemer, mIsClaiming, mUiContext);
			// Closing from the backdrop always runs onFinished once hidden.
			BlackScreenPanel.SetData(() => CloseScene(onFinished), CouponDialogPanel, mIsClaiming);
		}

		/// <summary>
		/// Hides the scene and runs onClosed once it is hidden, so a scene opened in onClosed never
		/// overlaps this one.
		/// </summary>
		private void CloseScene(Action onClosed)
		{
			// Declared first so the lambda can remove itself; unsubscribing before calling
			// onClosed keeps a later hide from running it again.
			Action onHidden = null;
			onHidden = () =>
			{
				Hidden -= onHidden;
				if (onClosed != null)
					onClosed();
			};
			Hidden += onHidden;
			Hide();
		}
	}
}
