using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression
{
	/// <summary>
	/// Contains functionality to process mission rewards.
	/// </summary>
	public interface IProgressionRewardProcessor
	{
		/// <summary>
		/// Processes the progression reward data.
		/// </summary>
		/// <param name="progressionRewardData">The progression reward data.</param>
		/// <param name="reason">The reason for the integration.</param>
		void ProcessProgressionRewardData(ProgressionRewardData progressionRewardData, string reason);

		/// <summary>
		/// Gives the rewards.
		/// </summary>
		/// <param name="rewards">The rewards.</param>
		void ProcessRewards(IEnumerable<IAccountMetaDataReward> rewards);

		/// <summary>
		/// Processes the rewards.
		/// </summary>
		/// <param name="rewards">The rewards.</param>
		/// <param name="repository">The repository.</param>
		void ProcessRewards(IEnumerable<IAccountMetaDataReward> rewards, IDelayedRewardRepository repository);

		/// <summary>
		/// Processes the reward.
		/// </summary>
		/// <param name="reward">The reward.</param>
		void ProcessReward(IAccountMetaDataReward reward);

		/// <summary>
		/// Processes the progression reward data.
		/// </summary>
		/// <param name="progressionRewardData">The progression reward data.</param>
		/// <param name="repository">The repository.</param>
		/// <param name="reason">For integrations.</param>
		void ProcessProgressionRewardData(ProgressionRewardData progressionRewardData, IDelayedRewardRepository repository, string reason);
	}
}
