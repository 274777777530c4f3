/*
 * Collects aether gained and aether spent per core id and exposes the totals as core-id-to-value
 * pairs.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback
{
	public interface IMissionStatisticsTracker
	{
		void AddAetherGain(int coreId, int value);
		void AddAetherSpent(int coreId, int value);
		IEnumerable<KeyValuePair<int, int>> TotalAetherGains { get; }
		IEnumerable<KeyValuePair<int, int>> TotalAetherSpent { get; }

	}
}
