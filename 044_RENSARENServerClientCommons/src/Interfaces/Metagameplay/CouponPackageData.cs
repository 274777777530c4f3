using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// A coupon package, found by the package name a redeemed coupon carries. Reward may be null
    /// for a coupon that grants nothing.
    /// </summary>
    public class CouponPackageData : IJsonSerializableObject, IIdentifiable
    {
        public ulong Id { get; set; }
        public string PackageName { get; set; }
        public string DisplayName { get; set; }
        public ProgressionRewardData Reward { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<CouponPackageData>(this)
                .Property("Id")
                .Property("PackageName")
                .Property("DisplayName")
                .Property("Reward")
                .Build();
        }
    }
}
