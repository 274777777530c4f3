namespace RENSAREN.Client.Achievements
{
	/// <summary>
	/// The achievements' ids on Xbox One: the position of each in the platform's list of the game's
	/// achievements.
	/// </summary>
	public enum XboxOneAchievements
	{
		ALIEN,
		BLACK_KILLER,
		CONVOY,
		CRAFTER,
		DONT_HURT_YOURSELF,
		GUARD_KILLER,
		LORD_OF_WAR,
		MERCENARY,
		TEAM_PLAYER,
		THE_GOOD_GUY,
		THE_MERCS_LOST_THEIR_CLOTHES,
		TOURIST,
	}
}
