/*
 * Reads damage, dying agents, aether gains and aether spent out of effect feedback. Most queries
 * are overloaded to read either a single IEffectFeedback or a whole Timeslice.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback
{
	public interface IEffectFeedbackParser
	{
		/// <summary>
		/// Results are sequences of id-to-value pairs, and this query has no Timeslice overload.
		/// </summary>
		IEnumerable<KeyValuePair<int, int>> GetDamagedAgents(IEffectFeedback feedback);
		IEnumerable<KeyValuePair<int, DamageStatistics>> GetDamagedCores(IEffectFeedback feedback);
		IEnumerable<KeyValuePair<int, DamageStatistics>> GetDamagedCores(Timeslice feedback);
		IEnumerable<KeyValuePair<int, int>> GetCoreAetherGains(IEffectFeedback feedback);
		IEnumerable<KeyValuePair<int, int>> GetCoreAetherGains(Timeslice feedback);
		IEnumerable<int> GetDyingAgents(Timeslice timeslice);
		IEnumerable<int> GetDyingAgents(IEffectFeedback effectFeedback);
		IEnumerable<KeyValuePair<int, int>> GetAetherSpent(IEffectFeedback feedback);
		IEnumerable<KeyValuePair<int, int>> GetAetherSpent(Timeslice feedback);
	}
}
