using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell
{
	/// <summary>
	/// Provides the ability to keep track of shell rarity probabilities.
	/// </summary>
	public interface IAetherShellRarityProbabilityLookup : IEnumerable<ulong>
	{
		/// <summary>
		/// Gets the probability a shell should be choosen.
		/// </summary>
		/// <param name="id"></param>
		/// <returns>probability as float between 0f and 1.0f</returns>
		float GetRarityForShell(ulong id);
	}
}
