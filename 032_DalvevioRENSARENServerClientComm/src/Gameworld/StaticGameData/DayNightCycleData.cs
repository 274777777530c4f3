/*
 * Picks the day/night cycle definition whose time window contains a given time of day, where a
 * window may wrap past midnight.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class DayNightCycleData : IDayNightCycleData
    {
        readonly DayNightCycleDefinition[] mDefinitions;

        public DayNightCycleData( DayNightCycleDefinition[] definitions )
        {
            mDefinitions = definitions;
        }

        /// <summary>
        /// Scans in array order and returns the first definition whose window holds timeOfDay, so
        /// overlapping windows resolve to the earlier one; null if none matches.
        /// </summary>
        public DayNightCycleDefinition GetForTime( float timeOfDay )
        {
            foreach ( DayNightCycleDefinition definition in mDefinitions )
            {
                if ( IsInRange( definition.From, definition.To, timeOfDay ) )
                {
                    return definition;
                }
            }
            return null;

        }

        /// <summary>
        /// Windows are half-open, [from, to). If from &gt;= to the window wraps: from 20, to 6
        /// accepts 22 and 3 but not 12; from equal to to accepts every time.
        /// </summary>
        public static bool IsInRange( float from, float to, float timeOfDay )
        {
            if ( from < to )
            {
                return from <= timeOfDay && timeOfDay < to;
            }
            else
            {
                // Loop around midnight
                return timeOfDay >= from || timeOfDay < to;
            }
        }
    }
}
