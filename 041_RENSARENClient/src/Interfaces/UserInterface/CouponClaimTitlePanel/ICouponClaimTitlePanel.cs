/*
 * Declares a coupon claim title panel contract whose only setup call, SetData, receives just the
 * UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.CouponClaimTitlePanel
{
	public interface ICouponClaimTitlePanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(IUIContext uiContext);
	}
}
