/*
 * Turns a ProgressionRewardData into concrete account rewards, then either grants them at once or
 * queues them. CreateProgressionRewards builds reward objects for each reward type that is
 * present. The two ProcessProgressionRewardData overloads differ only in where those rewards go:
 * the visitor applies each one immediately, while the repository's DelayedRewards collects them.
 */
namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
	using System.Collections.Generic;

	using Dalvevio.Core.Compatibility.Functional;

	using RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
	using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
	using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
	using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
	using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

	public class ProgressionRewardProcessor : IProgressionRewardProcessor
	{
		private readonly IAccountMetaDataRewardVisitor mAccountMetaDataRewardVisitor;
		/// <summary>
		/// Group tag given to every soft currency reward built here, whatever reason the caller
		/// passes.
		/// </summary>
		private readonly string mSoftCurrencyGroupIdentifier;

		public ProgressionRewardProcessor(
											IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor)
		{
			mAccountMetaDataRewardVisitor = accountMetaDataRewardVisitor;
			mSoftCurrencyGroupIdentifier = "LevelUpReward";
		}

		#region Implementation of IProgressionRewardProcessor

		public void ProcessProgressionRewardData(		ProgressionRewardData	progressionRewardData,
														string			reason)
		{
			IEnumerable<IAccountMetaDataReward>  rewards = CreateProgressionRewards(progressionRewardData, reason);
			ProcessRewards(rewards);
		}

		public void ProcessProgressionRewardData(		ProgressionRewardData		progressionRewardData, 
														IDelayedRewardRepository	repository,
														string reason)
		{
			IEnumerable<IAccountMetaDataReward>  rewards = CreateProgressionRewards(progressionRewardData, reason);
			ProcessRewards(rewards, repository);
		}

		private IEnumerable<IAccountMetaDataReward> CreateProgressionRewards(	ProgressionRewardData	progressionRewardData,
																				string reason)
		{
			var rewards = new List<IAccountMetaDataReward>();

			if (progressionRewardData.HardCurrencyRewardData != null)
			{
				// Hard currency and aether shell rewards carry the caller's reason. Soft currency
				// carries the group tag instead, and unique items carry neither.
				rewards.Add(new HardCurrencyReward
				{
					HardCurrencyRewardValue = (int)progressionRewardData.HardCurrencyRewardData.HardCurrencyValue,
					Reason = reason,
				});
			}

			if (progressionRewardData.SoftCurrencyRewardData != null)
			{
				rewards.Add(new SoftCurrencyReward
				{
					SoftCurrencyRewardValue = progressionRewardData.SoftCurrencyRewardData.SoftCurrencyValue,
					GroupIdentifier = mSoftCurrencyGroupIdentifier
				});
			}

			AetherShellRewardData aetherShellRewardData = progressionRewardData.AetherShellRewardData;
			if (aetherShellRewardData != null)
			{
				// Shells are expanded into one reward per unit. An AetherShellAmount of 3 yields
				// three rewards with the same id, and zero or a negative amount yields none.
				for (int i = 0; i < aetherShellRewardData.AetherShellAmount; i++)
				{
					rewards.Add(new AetherShellReward
					{
						AetherShellId = aetherShellRewardData.AetherShellId,
						Reason = reason
					});
				}
			}
			
			var uniqueItemsRewardDatas = progressionRewardData.UniqueItemRewardDatas;
			if (uniqueItemsRewardDatas != null)
			{
				// Each item entry yields one reward, so duplicate item ids produce duplicate
				// rewards.
				uniqueItemsRewardDatas.Apply(ir => rewards.Add(new UniqueItemReward
				{
					ItemId = ir.ItemId,
				}));
			}

			// Rewards come out in a fixed order: hard currency, soft currency, shells, items.
			// Reward data with nothing set gives an empty list, and nothing is granted.
			return rewards;
		}

		public void ProcessRewards(				IEnumerable<IAccountMetaDataReward> rewards, 
												IDelayedRewardRepository repository)
		{
			// Nothing touches the account here; each reward is only added to the delayed
			// collection.
			rewards.Apply(repository.DelayedRewards.Add);
		}

		public void ProcessRewards(				IEnumerable<IAccountMetaDataReward> rewards)
		{
			rewards.Apply(ProcessReward);
		}

		public void ProcessReward(				IAccountMetaDataReward reward)
		{
			// The reward's Accept passes it to the injected visitor, which is where the account
			// change is made.
			reward.Accept(mAccountMetaDataRewardVisitor);
		}

		#endregion
	}
}
