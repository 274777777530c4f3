/*
 * Turns a coupon code into a pending response, applies that response as rewards with a success
 * flag, and looks up coupon package data by name.
 */
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;

namespace RENSAREN.Client.Interfaces.Metagameplay.Progression
{
    public interface IClientCouponRedeemer
    {
        IPromise<CouponRequestResponse> ClaimCoupon(string couponCode);
        bool ClaimCouponRewards(CouponRequestResponse requestResponse);

        CouponPackageData LookupCouponPackageData(string packageName);
    }
}
