/*
 * Maps raw item stat values to bar stages, from 0 to 4, for tooltip bars. Each StatsMap is an
 * ordered list of half-open ranges, and FindEntry returns the first entry whose range holds the
 * value, or null when none does. DamageMap feeds the weapon damage bar, and MapRange samples a
 * weapon's range falloff through RangeMap.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.UIController.Tooltip
{
    public abstract class ItemInfoStatsMapper
    {
        /// <summary>
        /// With a null component the result is controlPoints zeros. Otherwise the loop samples
        /// falloff at the middle of each of controlPoints equal slices of maxRange; for example, 3
        /// points over 30 give ranges 5, 15 and 25. Then values is replaced by a four-element array
        /// of the stages at ranges 5, 10, 20 and 30, so the returned list has four entries whatever
        /// controlPoints is.
        /// </summary>
        public static List<int> MapRange(WeaponRangeFalloffComponent component, int controlPoints, int maxRange = 30)
        {
            int[] values = new int[controlPoints];

            if (component != null)
            {
                float steps = maxRange / (float)controlPoints;
                float centerDelta = steps * 0.5f;
                for (int i = 0; i < controlPoints; i++)
                {
                    float probeRange = i * steps + centerDelta;
                    float value = component.GetRangeFalloff(probeRange);
                    StatsMappingEntry mapEntry = RangeMap.FindEntry(value);
                    values[i] = mapEntry.Stage;
                }
            values = new int[4];
            values[0] = RangeMap.FindEntry(component.GetRangeFalloff(5)).Stage;
            values[1] = RangeMap.FindEntry(component.GetRangeFalloff(10)).Stage;
            values[2] = RangeMap.FindEntry(component.GetRangeFalloff(20)).Stage;
            values[3] = RangeMap.FindEntry(component.GetRangeFalloff(30)).Stage;

            }
            
            return values.ToList();
        }

        /// <summary>
        /// Stages rise with falloff: 0.95 gives 3, 0.7 gives 2 and 0.2 gives 1. The ranges cover
        /// everything from float.MinValue up to, but not including, float.MaxValue.
        /// </summary>
        public static StatsMap RangeMap = new StatsMap()
        {
            Entries =
            {
                new StatsMappingEntry() { Stage = 3, Min = 0.9f,                       Max = float.MaxValue, },
                new StatsMappingEntry() { Stage = 2, Min = 0.5f,                       Max = 0.9f, },
                new StatsMappingEntry() { Stage = 1, Min = float.MinValue,                    Max = 0.5f, },
            },
        };

        /// <summary>
        /// Stages fall as the value rises: 0.05 gives 1, 0.04 gives 2 and 0.02 gives 4.
        /// </summary>
        public static StatsMap ReliabilityMap = new StatsMap()
        {
            StatusValue = 262255,
            Entries =
            {
                new StatsMappingEntry() { Stage = 1, Min = 0.045f,                            Max = float.MaxValue, },
                new StatsMappingEntry() { Stage = 2, Min = 0.035f,                            Max = 0.045f, },
                new StatsMappingEntry() { Stage = 3, Min = 0.025f,                            Max = 0.035f, },
                new StatsMappingEntry() { Stage = 4, Min = float.MinValue,                   Max = 0.025f, },
            },
        };

        /// <summary>
        /// Example: 0 gives stage 0; 4 gives stage 2 because the lower bound is included; 8.5 gives
        /// 3; and 12 gives 4.
        /// </summary>
        public static StatsMap DamageMap = new StatsMap()
        {
            StatusValue = 262248,
            Entries =
            {
                new StatsMappingEntry() { Stage = 0, Min = float.MinValue, Max = 0.01f, },
                new StatsMappingEntry() { Stage = 1, Min = 0.01f,          Max = 4f, },
                new StatsMappingEntry() { Stage = 2, Min = 4f,          Max = 7f, },
                new StatsMappingEntry() { Stage = 3, Min = 7f,          Max = 9f, },
                new StatsMappingEntry() { Stage = 4, Min = 9f,          Max = float.MaxValue, },
            },
        };

        /// <summary>
        /// Example: 0.05 gives stage 1, 0.15 gives 2 and 0.3 gives 4, because the lower bound is
        /// included.
        /// </summary>
        public static StatsMap AimingBonusMap = new StatsMap()
        {
            StatusValue = 262262,
            Entries =
            {
                new StatsMappingEntry() { Stage = 1, Min = float.MinValue, Max = 0.1f, },
                new StatsMappingEntry() { Stage = 2, Min = 0.1f,          Max = 0.2f, },
                new StatsMappingEntry() { Stage = 3, Min = 0.2f,          Max = 0.3f, },
                new StatsMappingEntry() { Stage = 4, Min = 0.3f,          Max = float.MaxValue, },
            },
        };

        /// <summary>
        /// Same shape as DamageMap with tighter upper steps: 5 gives stage 2, 6.5 gives 3 and 7
        /// gives 4.
        /// </summary>
        public static StatsMap ProtectionMap = new StatsMap()
        {
            StatusValue = 262262,
            Entries =
            {
                new StatsMappingEntry() { Stage = 0, Min = float.MinValue, Max = 0.01f, },
                new StatsMappingEntry() { Stage = 1, Min = 0.01f,          Max = 4f, },
                new StatsMappingEntry() { Stage = 2, Min = 4f,          Max = 6f, },
                new StatsMappingEntry() { Stage = 3, Min = 6f,          Max = 7f, },
                new StatsMappingEntry() { Stage = 4, Min = 7f,          Max = float.MaxValue, },
            },
        };

        /// <summary>
        /// The first two ranges overlap between 3 and 4. FindEntry takes the first match in list
        /// order, so 3.5 gives stage 1, and stage 2 is reached only from 4.
        /// </summary>
        public static StatsMap PenetrationMap = new StatsMap()
        {
            StatusValue = 262245,
            Entries =
            {
                new StatsMappingEntry() { Stage = 0, Min = float.MinValue, Max = 0.01f, },
                new StatsMappingEntry() { Stage = 1, Min = 0.01f,          Max = 4f, },
                new StatsMappingEntry() { Stage = 2, Min = 3f,          Max = 5f, },
                new StatsMappingEntry() { Stage = 3, Min = 5f,          Max = 9f, },
                new StatsMappingEntry() { Stage = 4, Min = 9f,          Max = float.MaxValue, },
            },
        };
    }

    public class StatsMap
    {
        public List<StatsMappingEntry> Entries = new List<StatsMappingEntry>();

        public int StatusValue;

        /// <summary>
        /// Returns null for a value that no entry covers, such as NaN or float.MaxValue in the maps
        /// above. BarStat and DegradeBarStat test the result for null before reading Stage.
        /// </summary>
        public StatsMappingEntry FindEntry(float value)
        {
            return Entries.FirstOrDefault(p => p.Applies(value));
        }
    }

    public class StatsMappingEntry
    {
        public float Min;
        public float Max;
        public int Stage;

        /// <summary>
        /// Half-open range: Min is included and Max is excluded, so adjacent entries that share a
        /// bound never both match that bound.
        /// </summary>
        public bool Applies(float value)
        {
            return value >= Min && value < Max;
        }
    }
}
