/*
 * Declares the coupon scene contract. Its SetData takes a claim scene factory, a coupon redeemer
 * and a completion callback, with no UI context parameter.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimScene;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;

namespace RENSAREN.Client.Interfaces.UserInterface.CouponScene
{
	public interface ICouponScene : IUserInterfaceScene
	{
		void SetData(
			Func<ICouponClaimScene> createCouponClaimScene,
			IClientCouponRedeemer clientCouponRedeemer,
			Action onFinished
		);
	}
}
