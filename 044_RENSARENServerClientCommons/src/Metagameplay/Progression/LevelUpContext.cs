using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
	/// <summary>
	/// The account's level and experience before and after a level-up, and the shell reward it
	/// brought (amount 0 and no icon or name when the level gave none).
	/// </summary>
	public class LevelUpContext : ILevelUpContext
	{
		public int OldExperience { get; set; }

		public int OldExperienceRequired { get; set; }

		public int OldLevel { get; set; }

		public int NewExperience { get; set; }

		public int NewExperienceRequired { get; set; }

		public int TotalExperience { get; set; }

		public int NewLevel { get; set; }

		public int AetherShellAmount { get; set; }

		public string AetherShellIcon { get; set; }

		public string AetherShellName { get; set; }
	}
}
