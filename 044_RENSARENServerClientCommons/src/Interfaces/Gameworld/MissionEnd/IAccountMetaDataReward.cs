/*
 * Base of the account rewards: each reward takes a visitor through Accept and carries a group
 * identifier and statistics messages.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Statistics;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IAccountMetaDataReward
	{
		void Accept(IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor);
		string GroupIdentifier { get; }
		IEnumerable<IStatisticsMessage> RewardStatisticsMessages { get; set; }
	}
}
