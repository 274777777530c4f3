/*
 * Works out which map is active at a moment in the current league season and when the next map
 * starts. The season's maps repeat in a fixed rotation. Each map's duration is accumulated into a
 * list of cumulative end offsets, and the time since season start is reduced modulo the full cycle
 * length. The first entry whose end offset is at or past that remainder is the active map. Its id
 * is then resolved against a dictionary built from the available maps.
 */
namespace RENSAREN.ServerClientCommons.Metagameplay.Leagues
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Compatibility.Functional;

    using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
    using RENSAREN.Core.Compatibility.TextureCombinationConfig;
    using RENSAREN.Core.Compability.Time;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

    public class LeagueMapCalculator : ILeagueMapCalculator
    {
        private readonly League mLeague;
        private readonly ATimeProvider mTime;
        private readonly Dictionary<UInt64, IMapPresentationData> mAvailableMaps;
        private readonly ILeagueSeasonCalculator mLeagueSeasonCalculator;

        public LeagueMapCalculator(League league, ATimeProvider time, IEnumerable<IMapPresentationData> availableMaps, ILeagueSeasonCalculator leagueSeasonCalculator)
        {
            this.mLeagueSeasonCalculator = leagueSeasonCalculator;
            this.mLeague = league;
            this.mTime = time;
            // ToDictionary throws an ArgumentException if two available maps share an id.
            this.mAvailableMaps = availableMaps.ToDictionary(map => map.Id, new AotCompatibleComparer<ulong>());
        }

        public IMapPresentationData CurrentMap()
        {
            var now = this.mTime.UtcNow;

            IMapPresentationData map = GetMapForDate(now);

            return map;
        }

        public IMapPresentationData GetMapForDate(DateTime now)
        {
            LeagueSeason currentSeason = this.mLeagueSeasonCalculator.CurrentSeason(this.mLeague, now);
            // Both public calculations need a season and throw outside one rather than fall back
            // to any map.
            if (currentSeason == null)
                throw new ArgumentOutOfRangeException(nameof(this.mTime), "Trying to calculate the current map outside a valid season!");

            long durationSum;
            var mapCycle = CalculateMapCycle(currentSeason, out durationSum);
            var currentMapEntry = CalculateCurrentMapEntry(now, currentSeason, durationSum, mapCycle);

            var currentMapId = currentMapEntry.Value;

            IMapPresentationData map;
            if (!this.mAvailableMaps.TryGetValue(currentMapId, out map))
                throw new InvalidStaticDataException($"Couldn't lookup map id {currentMapId} for season {currentSeason.Name}");

            return map;
        }

        /// <summary>
        /// Example: maps lasting 2h, 1h and 3h give end offsets 2h, 3h and 6h. At 7.5h after season
        /// start the remainder is 1.5h, which selects the first map. Because the test is &lt;=, a
        /// remainder exactly at an end offset picks the map ending there. A season with no maps, or
        /// with only zero durations, makes the modulo divide by zero.
        /// </summary>
        private static KeyValuePair<long, ulong> CalculateCurrentMapEntry(DateTime now, LeagueSeason currentSeason, long durationSum, IEnumerable<KeyValuePair<long, ulong>> mapCycle)
        {
            var timeSinceCycleStart = (now - currentSeason.StartDate).Ticks % durationSum;
            var currentMapEntry = mapCycle.First(mapEndTimeToMap => timeSinceCycleStart <= mapEndTimeToMap.Key);
            return currentMapEntry;
        }

        /// <summary>
        /// Keys are cumulative end offsets in ticks, kept in the order of Maps, and cycleDuration
        /// returns their total.
        /// </summary>
        private static IEnumerable<KeyValuePair<long, ulong>> CalculateMapCycle(LeagueSeason currentSeason, out long cycleDuration)
        {
            List<KeyValuePair<long, ulong>> mapCycle = new List<KeyValuePair<long, ulong>>();
            cycleDuration = 0;
            foreach (LeagueMap map in currentSeason.Maps)
            {
                cycleDuration += map.Duration.Ticks;
                mapCycle.Add(new KeyValuePair<long, ulong>(cycleDuration, map.MapId));
            }
            return mapCycle;
        }

        public DateTime CalculateNextMapStart()
        {
            DateTime now = this.mTime.UtcNow;
            LeagueSeason currentSeason = this.mLeagueSeasonCalculator.CurrentSeason(this.mLeague, now);
            if (currentSeason == null)
                throw new ArgumentOutOfRangeException(nameof(this.mTime), "Trying to calculate the current map outside a valid season!");

            long durationSum;
            var mapCycle = CalculateMapCycle(currentSeason, out durationSum);
            var currentMapEntry = CalculateCurrentMapEntry(now, currentSeason, durationSum, mapCycle);

            // Whole elapsed cycles are multiplied back to find the start of the current cycle, and
            // then the active entry's end offset is added. With the 6h cycle at 7.5h, one cycle
            // has passed, so the next map starts at season start + 6h + 2h = 8h.
            var cyclesPassedSinceSeasonStart = (now - currentSeason.StartDate).Ticks / durationSum;
            var nextMapStart = new DateTime(currentSeason.StartDate.Ticks + cyclesPassedSinceSeasonStart * durationSum + currentMapEntry.Key, DateTimeKind.Utc);
            return nextMapStart;
        }
    }
}
