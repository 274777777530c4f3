/*
 * Declares the coupon claim scene contract, set up with a claim callback, the package data, a
 * completion callback and UI context. Unlike the panel's SetData, it takes no scene-closing
 * callback.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.CouponClaimScene
{
	public interface ICouponClaimScene : IUserInterfaceScene
	{
		void SetData(Action claimRewards, CouponPackageData couponPackageData, Action onFinished, IUIContext uiContext);
	}
}
