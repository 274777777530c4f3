/*
 * Builds a fixed soft-currency reward for the end of a mission. The amount comes from the reward
 * data given at construction and is tagged with the group identifier. The player, opponent and
 * metagameplay arguments play no part in the result.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
	public class SoftCurrencyCalculation : IAccountMetaDataRewardCalculation
	{
		private readonly SoftCurrencyRewardData mRewardData;
		private readonly string mGroupIdentifier;

		public SoftCurrencyCalculation( SoftCurrencyRewardData rewardData, string groupIdentifier )
		{
			mGroupIdentifier = groupIdentifier;
			mRewardData = rewardData;
		}

		public IAccountMetaDataReward Calculate(ulong playerId, IAccountMetagameplayData accountMetagameplayData, ulong opponentId, IAccountMetagameplayData opponentMetagameplayData)
		{
			// Each call returns a new reward object, so the rewards it hands out never share an
			// instance.
			return new SoftCurrencyReward
					{
						SoftCurrencyRewardValue = mRewardData.SoftCurrencyValue,
						GroupIdentifier = mGroupIdentifier
					};
		}


	}
}
