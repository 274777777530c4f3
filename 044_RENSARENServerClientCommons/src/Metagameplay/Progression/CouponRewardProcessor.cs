/*
 * Looks up a coupon package by name among the configured package data and hands its reward to the
 * progression reward processor, tagged with the source "coupon".
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
    public class CouponRewardProcessor : ICouponRewardProcessor
    {
        private readonly IProgressionRewardProcessor mProgressionRewardProcessor;
        private readonly IEnumerable<CouponPackageData> mCouponPackageDatas;

        public CouponRewardProcessor(IProgressionRewardProcessor progressionRewardProcessor, IEnumerable<CouponPackageData> achievementPackageDatas)
        {
            mProgressionRewardProcessor = progressionRewardProcessor;
            mCouponPackageDatas = achievementPackageDatas;
        }

        public void ProcessCoupon(string packageName)
        {
            var couponPackage = mCouponPackageDatas.FirstOrDefaultAotCompatible(a => a.PackageName == packageName);
            // An unknown name is an error rather than a no-op, so callers must pass only
            // configured package names.
            if (couponPackage == null) throw new System.InvalidOperationException(string.Format("Could not find coupon defined for coupon name: {0}", packageName));
            // A package that has no reward is found but processes nothing.
            if (couponPackage.Reward != null)
            {
                mProgressionRewardProcessor.ProcessProgressionRewardData(couponPackage.Reward, "coupon");
            }
        }
    }
}
