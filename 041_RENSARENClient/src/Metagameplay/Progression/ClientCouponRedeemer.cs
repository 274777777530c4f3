#region

using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

#endregion

namespace RENSAREN.Client.Metagameplay.Progression
{
	/// <summary>
	/// Sends a coupon code to the server with the coupon service's app key, and applies the rewards
	/// of the package a successful response names.
	/// </summary>
	public class ClientCouponRedeemer : IClientCouponRedeemer
	{
		readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
		readonly ICouponRewardProcessor mCouponRewardProcessor;
		readonly IEnumerable<CouponPackageData> mCouponPackages;
		readonly Guid mCouponSystemAppKey;

		public ClientCouponRedeemer(IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter,
			ICouponRewardProcessor couponRewardProcessor,
			IEnumerable<CouponPackageData> couponPackages,
			Guid couponSystemAppKey)
		{
			mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
			mCouponRewardProcessor = couponRewardProcessor;
			mCouponPackages = couponPackages;
			mCouponSystemAppKey = couponSystemAppKey;
		}

		public IPromise<CouponRequestResponse> ClaimCoupon(string couponCode)
		{
			return mMetaGameplayCommunicationAdapter.RedeemCouponCode(couponCode, mCouponSystemAppKey);
		}

		/// <summary>
		/// A refused response names no package, so nothing is applied and false comes back.
		/// </summary>
		public bool ClaimCouponRewards(CouponRequestResponse requestResponse)
		{
			if (!requestResponse.Success) return false;
			mCouponRewardProcessor.ProcessCoupon(requestResponse.PackageName);
			return true;
		}

		/// <summary>
		/// Null when no package has this name.
		/// </summary>
		public CouponPackageData LookupCouponPackageData(string packageName)
		{
			return mCouponPackages.FirstOrDefaultAotCompatible(package => package.PackageName == packageName);
		}
	}
}
