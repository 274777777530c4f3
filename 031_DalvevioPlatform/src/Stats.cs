/*
 * Names the tracked stats and maps each one to a StatRecord holding its id.
 */
using System.Collections.Generic;

namespace Dalvevio.Platform
{
    public static class Stats
    {
        public enum StatName
        {
            /// <summary>
            /// Values are explicit and declared out of order. StatRecords pairs EnemiesDefeated (0)
            /// with id 1, StealthKill (1) with id 2 and ExplosiveKill (2) with id 3.
            /// </summary>
            ExplosiveKill = 2,
            EnemiesDefeated = 0,
            StealthKill = 1,
        }

        public static readonly Dictionary<StatName, StatRecord> StatRecords = new Dictionary<StatName, StatRecord>()
        {
            {StatName.EnemiesDefeated, new StatRecord(1)},
            {StatName.StealthKill, new StatRecord(2)},
            {StatName.ExplosiveKill, new StatRecord(3)},
        };
    }

    public struct StatRecord
    {
        public readonly int StatId;

        public StatRecord(int statId)
        {
            StatId = statId;
        }
    }
}
