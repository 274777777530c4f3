/*
 * Holds rewards to apply later through a visitor, either by reward type or narrowed to a group
 * identifier. Rewards exposes the underlying list.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IDelayedAccountMetaDataRewards
	{
		void Add(IAccountMetaDataReward reward);
		void ApplyAndDelete<T>(IAccountMetaDataRewardVisitor visitor, string groupIdentifier) where T : IAccountMetaDataReward;
		void ApplyAndDelete<T>(IAccountMetaDataRewardVisitor visitor) where T : IAccountMetaDataReward;
		void ApplyAndDeleteAll(IAccountMetaDataRewardVisitor visitor);
		IEnumerable<T> Get<T>() where T : IAccountMetaDataReward;
		List<IAccountMetaDataReward> Rewards { get; }
		IEnumerable<T> Get<T>(string groupIdentifier) where T : IAccountMetaDataReward;
	}
}
