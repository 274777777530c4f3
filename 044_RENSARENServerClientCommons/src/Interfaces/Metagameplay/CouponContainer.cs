/*
 * Keeps coupon packages in one private list, which serves as the base container's Source and as
 * the serialized "Coupons" list. Add appends to that list and GetByName searches it by package
 * name.
 */
using System.Collections.Generic;

using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Serialization;

using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
  public class CouponContainer : AContainerOfIdentifiables<CouponPackageData>, IJsonSerializableObject
  {
    /// <summary>
    /// Readonly, so the list instance handed to the base class and to the member map is never
    /// replaced.
    /// </summary>
    private readonly IList<CouponPackageData> mCoupons = new List<CouponPackageData>();

    #region AContainerOfIdentifiables<CouponPackageData> Members

    protected override IEnumerable<CouponPackageData> Source
    {
      get { return mCoupons; }
    }

    #endregion

    public void Add(CouponPackageData couponPackage)
    {
      mCoupons.Add(couponPackage);
    }

    /// <summary>
    /// Add does not check names, so when names repeat, the earliest-added matching package comes
    /// first in the search.
    /// </summary>
    public CouponPackageData GetByName(string couponName)
    {
      return mCoupons.FirstOrDefaultAotCompatible(package => package.PackageName == couponName);
    }

    #region IJsonSerializableObject Members

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<CouponContainer>(this)
        .List<CouponPackageData>("Coupons", c => c.mCoupons)
        .Build();
    }

    #endregion
  }
}
