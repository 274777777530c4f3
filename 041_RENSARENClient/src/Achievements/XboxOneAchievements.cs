namespace RENSAREN.Client.Achievements
{
	/// <summary>
	/// The achievements' ids on Xbox One: the position of each in the platform's list of the game's
	/// achievements, seven past its PS4 id; Mercenary, which has no PS4 id, comes just before the
	/// first (the other achievements give theirs as numbers).
	/// </summary>
	public enum XboxOneAchievements
	{
		ALIEN = 25,
		BLACK_KILLER = 33,
		CONVOY = 30,
		CRAFTER = 35,
		DONT_HURT_YOURSELF = 38,
		GUARD_KILLER = 32,
		LORD_OF_WAR = 15,
		MERCENARY = 7,
		TEAM_PLAYER = 24,
		THE_GOOD_GUY = 28,
		THE_MERCS_LOST_THEIR_CLOTHES = 17,
		TOURIST = 40,
	}
}
