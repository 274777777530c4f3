namespace RENSAREN.Client.Achievements
{
	/// <summary>
	/// The achievements' ids on PS4: the position of each in the platform's list of the game's
	/// achievements, which runs from 1 in the order AchievementSystem registers them (the other
	/// achievements give theirs as numbers).
	/// </summary>
	public enum Ps4Achievements
	{
		ALIEN = 18,
		BLACK_KILLER = 26,
		CONVOY = 23,
		CRAFTER = 28,
		DONT_HURT_YOURSELF = 31,
		GUARD_KILLER = 25,
		LORD_OF_WAR = 8,
		TEAM_PLAYER = 17,
		THE_GOOD_GUY = 21,
		THE_MERCS_LOST_THEIR_CLOTHES = 10,
		TOURIST = 33,
	}
}
