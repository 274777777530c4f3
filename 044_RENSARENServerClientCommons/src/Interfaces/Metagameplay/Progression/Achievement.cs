using System;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression
{
	/// <summary>
	/// Represents a flag on an achievement.
	/// </summary>
	public static class AchievementFlags
	{
		/// <summary>
		/// Seen flag
		/// </summary>
		public const string Seen = "Seen";

		/// <summary>
		/// Claimed flag
		/// </summary>
		public const string Claimed = "Claimed";
	}

	/// <summary>
	/// Progress of one achievement on the central service, with its completion state and flags.
	/// </summary>
	public interface IAchievement
	{
		#region properties 

		/// <summary>
		/// Gets the service identifier. This is the Id used placed on the centralized achievement on the achievement service.
		/// </summary>
		/// <value>
		/// The service identifier.
		/// </value>
		long ServiceId { get; set; }

		/// <summary>
		/// Gets the progress.
		/// </summary>
		/// <value>
		/// The progress.
		/// </value>
		long CurrentValue { get; set; }

		/// <summary>
		/// Gets the max progress.
		/// </summary>
		/// <value>
		/// The max progress.
		/// </value>
		long MaxValue { get; set; }

		/// <summary>
		/// Gets a value indicating whether this instance is complete.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is complete; otherwise, <c>false</c>.
		/// </value>
		bool IsComplete { get; set; }

		/// <summary>
		/// Gets the references.
		/// </summary>
		/// <value>
		/// The references.
		/// </value>
		List<long> ReferencedAchievements { get; set; }

		/// <summary>
		/// Gets or sets the modification time.
		/// </summary>
		/// <value>
		/// The modification time.
		/// </value>
		DateTime ModificationTime { get; set; }

		/// <summary>
		/// Gets the flags.
		/// </summary>
		/// <value>
		/// The flags.
		/// </value>
		List<string> Flags { get; set; }

		/// <summary>
		/// Checks if the Achievement has the Claimed flag.
		/// </summary>
		bool IsClaimed { get; }

		/// <summary>
		/// Checks if the Achievement has the Seen flag.
		/// </summary>
		bool IsSeen { get; }
		#endregion
	}
}
