/*
 * Holds the parts of a progression reward: a shell reward, soft and hard currency rewards, a list
 * of unique item rewards, and an icon and display string with a flag for localizing it. It lists
 * each of these for JSON serialization through a member map.
 */
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class ProgressionRewardData : IJsonSerializableObject
    {
        public ProgressionRewardData()
        {
            // The list starts empty rather than null, so callers can add unique item rewards
            // straight away. The other reward properties keep their default values until they are
            // set.
            UniqueItemRewardDatas = new List<UniqueItemRewardData>();
        }

        public AetherShellRewardData AetherShellRewardData{ get; set; }

        public SoftCurrencyRewardData SoftCurrencyRewardData { get; set; }

        public IList<UniqueItemRewardData> UniqueItemRewardDatas { get; set; }

        public HardCurrencyRewardData HardCurrencyRewardData { get; set; }

        public string RewardIcon { get; set; }

        public string RewardString { get; set; }

        public bool LocalizeRewardString { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // All seven properties are listed. The unique item list is reached through an accessor
            // lambda, while the others are named by string, so renaming a property means updating
            // its string here.
            return new MemberMapBuilder<ProgressionRewardData>(this)
                .Property("AetherShellRewardData")
                .Property("SoftCurrencyRewardData")
                .List("UniqueItemRewardDatas", c => c.UniqueItemRewardDatas)
                .Property("HardCurrencyRewardData")
                .Property("RewardIcon")
                .Property("RewardString")
                .Property("LocalizeRewardString")
                .Build();
        }
    }
}
