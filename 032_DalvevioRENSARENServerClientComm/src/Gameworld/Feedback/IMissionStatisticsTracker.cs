/*
 * Records aether gains and spending per core id through Add calls and exposes the totals as pairs
 * keyed by core id.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback
{
    public interface IMissionStatisticsTracker
    {
        IEnumerable<KeyValuePair<int, int>> TotalAetherGains { get; }
        IEnumerable<KeyValuePair<int, int>> TotalAetherSpent { get; }
        void AddAetherGain(int coreId, int value);
        void AddAetherSpent(int coreId, int value);
    }
}
