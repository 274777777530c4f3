namespace RENSAREN.Client.Achievements
{
	/// <summary>
	/// The achievements' ids on Steam: the position of each in the platform's list of the game's
	/// achievements, which runs in the order of their names (the other achievements give theirs as
	/// numbers).
	/// </summary>
	public enum SteamAchievements
	{
		ALIEN = 0,
		BLACK_KILLER = 2,
		CONVOY = 7,
		CRAFTER = 8,
		DONT_HIT_YOURSELF = 9,
		GUARD_KILLER = 12,
		LORD_OF_WAR = 15,
		MERCENARY = 17,
		TEAM_PLAYERED = 24,
		THE_GOOD_GUY = 26,
		THE_MERC_LOST_CELOTHES = 27,
		TOURIST = 29,
	}
}
