using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
	/// <summary>
	/// Provides the ability to map leaguepoints to specific league tier goals.
	/// Also provides the Id of the Initial Tier players will start at
	/// </summary>
	public interface ILeagueTierCalculator
	{
		/// <summary>
		/// Asks what tier a specific number of league points belongs to.
		/// </summary>
		/// <param name="leaguePoints">Amount of league points.</param>
		/// <returns>Id of the leaguetier</returns>
		ulong GetTierIdForLeaguePoints(int leaguePoints);

		/// <summary>
		/// Gets the amount of league points needed to for a tierId to go up to the next League.
		/// </summary>
		/// <param name="leagueTierId"></param>
		/// <returns></returns>
		int GetTierUpPointsForTierId(ulong leagueTierId);

		/// <summary>
		/// Gets the amount of league points needed to stay in the same league. or go to a lower league.
		/// </summary>
		/// <param name="leagueTierId"></param>
		/// <returns></returns>
		int GetTierDownPointsForTierId(ulong leagueTierId);

		/// <summary>
		/// Gets the Id of the League tier a new player should start into depending on Elo Score
		/// </summary>
		/// <param name="eloScore"></param>
		/// <returns></returns>
		ulong GetLeagueJoinTierIdForEloScore(int eloScore);

	    /// <summary>
	    /// Returns the whole tier and not only its id, unlike GetTierIdForLeaguePoints.
	    /// </summary>
	    LeagueTier GetTierForLeaguePoints(int leaguePoints);
	}
}
