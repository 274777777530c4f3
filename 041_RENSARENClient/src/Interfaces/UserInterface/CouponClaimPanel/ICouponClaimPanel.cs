/*
 * Declares a coupon claim panel contract that is set up by one SetData call. The call receives a
 * claim callback, the coupon package data, a scene-closing callback that takes an Action, a
 * completion callback and the UI context.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.CouponClaimPanel
{
	public interface ICouponClaimPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(Action claimRewards, CouponPackageData couponPackageData, Action<Action> closeScene, Action onFinished, IUIContext uiContext);
	}
}
