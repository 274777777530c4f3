namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression
{
	/// <summary>
	/// Provides the ability to keep track of the xp needed for each level
	/// </summary>
	public interface IPlayerLevelDataLookup
	{
		/// <summary>
		/// Gets the information about a specific player level.
		/// </summary>
		/// <param name="playerLevel">The player level.</param>
		/// <returns>information about a specific level</returns>
		PlayerLevelData GetPlayerLevelData(int playerLevel);

		/// <summary>
		/// Gets the maximum level.
		/// </summary>
		/// <returns>max level</returns>
		int GetMaxLevel();

		/// <summary>
		/// Gets the minimum level.
		/// </summary>
		/// <returns>min level</returns>
		int GetMinLevel();
	}
}
