namespace RENSAREN.Client.Achievements
{
	/// <summary>
	/// The achievements' ids on Steam: the position of each in the platform's list of the game's
	/// achievements.
	/// </summary>
	public enum SteamAchievements
	{
		ALIEN,
		BLACK_KILLER,
		CONVOY,
		CRAFTER,
		DONT_HIT_YOURSELF,
		GUARD_KILLER,
		LORD_OF_WAR,
		MERCENARY,
		TEAM_PLAYERED,
		THE_GOOD_GUY,
		THE_MERC_LOST_CELOTHES,
		TOURIST,
	}
}
