/*
 * Keeps the account's ActiveDailyQuests array the same length as the static list of daily quest
 * slots. When resizing, it keeps existing entries by index and adds new entries at the end.
 * SlotCount and GetSlot read the account array directly, so EnsureAllDefinedSlots should run first
 * if the slot indices are to match the static slot definitions.
 */
using System;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyQuests;

namespace RENSAREN.ServerClientCommons.Metagameplay.DailyQuests
{
	public class DailyQuestPersistence : IDailyQuestPersistence
	{
		private readonly IStaticMetagameplayData mStaticMetagameplayData;
		private readonly IAccountMetagameplayData mAccountMetagameplayData;

		public DailyQuestPersistence(IStaticMetagameplayData staticMetagameplayData, IAccountMetagameplayData accountMetagameplayData)
		{
			mStaticMetagameplayData = staticMetagameplayData;
			mAccountMetagameplayData = accountMetagameplayData;
		}

		public void EnsureAllDefinedSlots()
		{
			IList<RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyMissions.IDailyQuestSlotData> slots = mStaticMetagameplayData.DailyQuestSlots;

			int slotCount = slots.Count;

			// Reallocates only when the lengths differ; the existing array is kept otherwise.
			if (mAccountMetagameplayData.ActiveDailyQuests.Length != slotCount)
			{
				AccountDailyQuestSlotData[] newSlotArray = new AccountDailyQuestSlotData[slotCount];

				// With 2 account slots and 4 defined slots, 2 entries are copied and 2 are
				// created. With 5 account slots and 3 defined slots, the first 3 are kept and the
				// last 2 are dropped.
				int lengthToCopy = Math.Min(mAccountMetagameplayData.ActiveDailyQuests.Length, slotCount);
				Array.Copy(mAccountMetagameplayData.ActiveDailyQuests, newSlotArray, lengthToCopy);

				if (lengthToCopy < slotCount)
				{
					// Without this loop the added positions would stay null.
					for (int slotIndex = lengthToCopy; slotIndex < slotCount; slotIndex++)
					{
						newSlotArray[slotIndex] = new AccountDailyQuestSlotData();
					}
				}

				// Replaces the array reference on the account data; entries that were copied
				// across are the same objects as before.
				mAccountMetagameplayData.ActiveDailyQuests = newSlotArray;
			}
		}

		public int SlotCount
		{
			get
			{
				return mAccountMetagameplayData.ActiveDailyQuests.Length;
			}
		}

		public AccountDailyQuestSlotData GetSlot(int index)
		{
			// An index outside the array throws IndexOutOfRangeException.
			return mAccountMetagameplayData.ActiveDailyQuests[index];
		}
	}
}
