namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression
{
	/// <summary>
	/// This interface declares the behaviour for choosing if an archivement will count towards a mission.
	/// </summary>
	public interface IAchievementRewardProcessor
	{
		/// <summary>
		/// Processes the achievement.
		/// </summary>
		/// <param name="achievement">The achievement.</param>
		void ProcessAchievement(IAchievement achievement);
	}
}
