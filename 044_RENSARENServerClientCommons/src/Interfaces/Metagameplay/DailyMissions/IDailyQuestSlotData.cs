using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyMissions
{
	/// <summary>
	/// Represents a daily Quest slot dto for persistence.
	/// </summary>
	public interface IDailyQuestSlotData : IJsonSerializableObject
	{
		#region properties
		/// <summary>
		/// Gets the ID: The achievement that unlocks this slot.
		/// </summary>
		/// <value>
		/// The Achievement id .
		/// </value>
		ulong UnlockAchievement { get; }

		/// <summary>
		/// Gets the daily quests: The Id's of all Achievements that this slot can can display.
		/// </summary>
		/// <value>
		/// The daily Quests.
		/// </value>
		IEnumerable<ulong> AllowedAchievements { get; }

		/// <summary>
		/// Gets the initial achievements: the first list of achievements to have in this slot.
		/// </summary>
		/// <value>
		/// The initial achievements.
		/// </value>
		IEnumerable<ulong> InitialAchievements { get; }

		/// <summary>
		/// Gets the buy new hard currency price.
		/// </summary>
		/// <value>
		/// The buy new hard currency price.
		/// </value>
		int BuyNewHardCurrencyPrice { get;  }
		#endregion
	}
}
