/*
 * Keeps the client's daily quest slots in step with the server, writing achievement ids and claim
 * results into slot objects held by the persistence object. A successful claim response clears the
 * claimed slot and then asks the server for slot updates through ProcessUpdates. Each update
 * rewrites a slot's achievement, marks the slot as new in an in-memory set and, if anything
 * changed, raises DailyQuestsUpdated. Buying a new quest goes through the buy flow, which likewise
 * writes the returned achievement and marks the slot new. ResetIsSlotNew clears the new mark one
 * slot at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyMissions;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyQuests;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Metagameplay.Progression
{
	public class ClientDailyQuestController : IClientDailyQuestController
	{
		private readonly IDailyQuestPersistence mDailyQuestPersistence;
		private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
		private readonly IBuyFlowController mBuyFlowController;
		private readonly IAchievementServiceAdapter mAchievementServiceAdapter;
		private readonly AchievementContainer mAchievements;

		private Action mDailyQuestsUpdatedDelegate;

		public event Action DailyQuestsUpdated
		{
			add
			{
				mDailyQuestsUpdatedDelegate += value;
			}
			remove
			{
				mDailyQuestsUpdatedDelegate -= value;
			}
		}

		/// <summary>
		/// Slot indices whose achievement was replaced by a server update or a purchase since the
		/// last ResetIsSlotNew for that index; the set lives only in this controller, not in the
		/// persistence object.
		/// </summary>
		private readonly HashSet<int> mSlotsWithNewContent = new HashSet<int>(new AotCompatibleComparer<int>());

		public ClientDailyQuestController(
			IDailyQuestPersistence dailyQuestPersistence,
			IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter,
			IBuyFlowController buyFlowController,
			IAchievementServiceAdapter achievementServiceAdapter,
			AchievementContainer achievements)
		{
			mDailyQuestPersistence = dailyQuestPersistence;
			mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
			mBuyFlowController = buyFlowController;
			mAchievementServiceAdapter = achievementServiceAdapter;
			mAchievements = achievements;

			// Runs before any slot lookup so that GetSlot finds a slot for each defined index;
			// HandleDailyQuestUpdate repeats it before applying updates.
			mDailyQuestPersistence.EnsureAllDefinedSlots();
		}

		/// <summary>
		/// Null or unsuccessful responses are ignored. On success, a missing LastClaimDate or no
		/// slot holding the achievement throws InvalidOperationException before any slot field is
		/// written.
		/// </summary>
		public void OnDailyQuestControllerResponse(global::RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes.DailyQuestResponse dailyQuestControllerResponse, IAchievementData achievement)
		{
			if (dailyQuestControllerResponse != null && dailyQuestControllerResponse.Success)
			{
				if (!dailyQuestControllerResponse.LastClaimDate.HasValue)
				{
					throw new InvalidOperationException();
				}

				var dailyQuestSlotData = GetSlotForAchievement(achievement);
				if (dailyQuestSlotData == null)
				{
					throw new InvalidOperationException();
				}

				// Zero marks the slot as empty, so HasUnclaimedDailyQuests skips it until
				// ProcessUpdates brings a replacement achievement.
				dailyQuestSlotData.CurrentAchievement = 0;
				dailyQuestSlotData.LastClaimDate = dailyQuestControllerResponse.LastClaimDate.Value;
				dailyQuestSlotData.CompletedAchievementsCount = dailyQuestControllerResponse.CompletedAchievementsCount;

				// The returned promise is not awaited, so the claim handler returns before the
				// slot updates arrive.
				ProcessUpdates();
			}
		}

		/// <summary>
		/// Scans slots in index order and returns the first whose CurrentAchievement equals the
		/// achievement id, or null; if two slots hold the same id, the lower index wins.
		/// </summary>
		private AccountDailyQuestSlotData GetSlotForAchievement(IAchievementData achievement)
		{
			for (int slotIndex = 0; slotIndex < mDailyQuestPersistence.SlotCount; ++slotIndex)
			{
				var slot = mDailyQuestPersistence.GetSlot(slotIndex);
				if (slot.CurrentAchievement == achievement.Id)
				{
					return slot;
				}
			}

			return null;
		}

		public IPromise<bool> ProcessUpdates()
		{
			// The server feedback is handed to HandleDailyQuestUpdate, and its bool result becomes
			// the value of the returned promise.
			Promise<bool> promise = mMetaGameplayCommunicationAdapter.ProcessDailyQuestUpdate().ForwardTo(HandleDailyQuestUpdate);

			return promise;
		}

		/// <summary>
		/// Returns true when any slot changed, or when no slot changed but some slot holds a
		/// completed achievement; for example, an empty update list with slot 1 holding a completed
		/// achievement still returns true.
		/// </summary>
		private bool HandleDailyQuestUpdate(ProcessDailyQuestUpdateFeedback response)
		{
			mDailyQuestPersistence.EnsureAllDefinedSlots();

			bool wasQuestUpdated = false;

			// Updates are applied in list order, so if the same slot index appears twice, the slot
			// ends with the later achievement.
			foreach (var daylyQuestSlotUpdate in response.Updates)
			{
				Logger.Info("ClientDailyQuestController.HandleDailyQuestUpdate(): Changed {0} to {1}", daylyQuestSlotUpdate.Slot, daylyQuestSlotUpdate.NewAchievement.FindStringNameForGameLogicId());

				var slot = mDailyQuestPersistence.GetSlot(daylyQuestSlotUpdate.Slot);
				slot.CurrentAchievement = daylyQuestSlotUpdate.NewAchievement;

				wasQuestUpdated = true;
				mSlotsWithNewContent.Add(daylyQuestSlotUpdate.Slot);
			}

			// Listeners fire once per call, after all updates are written, and only when the
			// update list was non-empty.
			if (wasQuestUpdated && mDailyQuestsUpdatedDelegate != null)
			{
				mDailyQuestsUpdatedDelegate();
			}

			// Because of short-circuit evaluation, the slot scan runs only when no update was
			// applied.
			return wasQuestUpdated || HasUnclaimedDailyQuests();
		}

		/// <summary>
		/// A slot counts when it holds a nonzero achievement id and the achievement service reports
		/// that achievement's ServiceId as completed; the scan stops at the first such slot.
		/// </summary>
		private bool HasUnclaimedDailyQuests()
		{
			for (int slotIndex = 0; slotIndex < mDailyQuestPersistence.SlotCount; ++slotIndex)
			{
				var slot = mDailyQuestPersistence.GetSlot(slotIndex);
				if (slot.CurrentAchievement != 0)
				{
					var achievement = mAchievements.GetById(slot.CurrentAchievement);
					if (mAchievementServiceAdapter.HasCompletedAchievementWithServiceId(achievement.ServiceId))
					{
						return true;
					}
				}
			}

			return false;
		}

		public AccountDailyQuestSlotData GetSlot(int index)
		{
			return mDailyQuestPersistence.GetSlot(index);
		}

		public int SlotCount
		{
			get 
			{
				return mDailyQuestPersistence.SlotCount;
			}
		}

		public void Dispose()
		{
		}

		public bool IsSlotNew(int slotIndex)
		{
			return mSlotsWithNewContent.Contains(slotIndex);
		}

		public void ResetIsSlotNew(int slotIndex)
		{
			// Removing an index that is not in the set leaves the set unchanged.
			bool success = mSlotsWithNewContent.Remove(slotIndex);
		}

		public IPromise<Nothing> BuyNewDailyQuest(int index, IDailyQuestSlotData slotData)
		{
			// The buy flow's feedback is applied by HandleBuyNewDailyQuestResult, and the returned
			// promise carries no value.
			return mBuyFlowController.BuyNewDailyQuest(index, slotData).ForwardToNothing(HandleBuyNewDailyQuestResult);
		}

		/// <summary>
		/// Unlike the server update path, this writes the slot and marks it new without raising
		/// DailyQuestsUpdated.
		/// </summary>
		private void HandleBuyNewDailyQuestResult(BuyNewDailyQuestFeedback feedback)
		{
			var slot = mDailyQuestPersistence.GetSlot(feedback.Slot);
			slot.CurrentAchievement = feedback.NewAchievement;

			mSlotsWithNewContent.Add(feedback.Slot);
		}
	}
}
