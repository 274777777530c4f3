/*
 * Keeps running aether totals per core id, one for gains and one for spending. The first call for
 * a core stores the value and later calls add to it, so AddAetherGain(3, 5) followed by
 * AddAetherGain(3, 2) leaves 7 for core 3. The two properties hand out the live dictionaries as
 * enumerations, so readers see later additions.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics;

namespace RENSAREN.ServerClientCommons.Gameworld.Statistics
{
    public class MissionStatisticsTracker : IMissionStatisticsTracker
    {

        public IEnumerable<KeyValuePair<int, int>> TotalAetherGains
        {
            get { return mTotalAetherGains; }
        }

        public IEnumerable<KeyValuePair<int, int>> TotalAetherSpent
        {
            get { return mTotalAetherSpent; }
        }

        private readonly Dictionary<int, int> mTotalAetherGains = new Dictionary<int, int>(new AotCompatibleComparer<int>());
        private readonly Dictionary<int, int> mTotalAetherSpent = new Dictionary<int, int>(new AotCompatibleComparer<int>());

        public void AddAetherGain(int coreId, int value)
        {
            if (mTotalAetherGains.ContainsKey(coreId))
            {
                mTotalAetherGains[coreId] += value;
                return;
            }

            mTotalAetherGains.Add(coreId, value);
        }

        public void AddAetherSpent(int coreId, int value)
        {
            if(mTotalAetherSpent.ContainsKey(coreId))
            {
                mTotalAetherSpent[coreId] += value;
                return;
            }

            mTotalAetherSpent.Add(coreId, value);
        }
    }
}
