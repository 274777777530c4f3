/*
 * Declares a coupon dialog panel contract that is configured by a single SetData call.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimScene;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;

namespace RENSAREN.Client.Interfaces.UserInterface.CouponDialogPanel
{
	public interface ICouponDialogPanel : IUserInterfaceBase, IValidProvider
	{
		/// <summary>
		/// createCouponClaimScene is a Func, so each call yields a claim scene on demand.
		/// isClaiming is a writable IObservableVariable handed in by the caller, so both sides hold
		/// the same flag.
		/// </summary>
		void SetData(
			Func<ICouponClaimScene> createCouponClaimScene,
			Action<Action> closeScene,
			Action onFinished,
			IClientCouponRedeemer clientCouponRedeemer,
			IObservableVariable<bool> isClaiming,
			IUIContext uiContext
		);
	}
}
