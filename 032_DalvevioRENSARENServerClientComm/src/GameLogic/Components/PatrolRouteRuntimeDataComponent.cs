/*
 * Keeps execution counts per route and per patrol point, keyed by string ids and saved in
 * savegames; both indexers create a missing entry on read, so an unknown id returns a new entry
 * with a count of 0.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class PatrolRouteRuntimeDataComponent : IComponent
    {
        public class PatrolPointRuntimeData
        {
            public int ExecutionCount { get; set; }
        }

        public class PatrolRouteRuntimeData
        {
            public Dictionary<string, PatrolPointRuntimeData> PatrolPoints { get; set; } = new Dictionary<string, PatrolPointRuntimeData>();

            /// <summary>
            /// Reading an unknown point id inserts a new entry with ExecutionCount 0, so even a
            /// plain read grows PatrolPoints.
            /// </summary>
            public PatrolPointRuntimeData this[string id]
            {
                get
                {
                    PatrolPointRuntimeData ret;
                    if (!PatrolPoints.TryGetValue(id, out ret))
                    {
                        ret = new PatrolPointRuntimeData();
                        PatrolPoints[id] = ret;
                    }
                    return ret;
                }
            }
        }

        [IncludeInSavegame]
        public Dictionary<string, PatrolRouteRuntimeData> PatrolRoutes { get; set; }
            = new Dictionary<string, PatrolRouteRuntimeData>();

        /// <summary>
        /// Works the same way, so component["r"]["p"].ExecutionCount++ succeeds on an empty
        /// component by creating route r and point p first; a null id makes the dictionary lookup
        /// throw.
        /// </summary>
        public PatrolRouteRuntimeData this[string id]
        {
            get
            {
                PatrolRouteRuntimeData ret;
                if (!PatrolRoutes.TryGetValue(id, out ret))
                {
                    ret = new PatrolRouteRuntimeData();
                    PatrolRoutes[id] = ret;
                }
                return ret;
            }
        }
    }
}
