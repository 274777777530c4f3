/*
 * Group of spawn points with an int id, an int weight, activities run on spawn, a squad id and
 * squad tag strings.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface ISpawngroupDefinition
    {
        int ID { get; }

        IEnumerable<ISpawnpointDefinition> Spawns { get; }

        int Weight { get; }

        IEnumerable<ActivityRef> SpawnActivities { get; }

        string SquadID { get; }


        /// <summary>
        /// Contains tags, concatenated with separator, for squad manager.
        /// </summary>
        List<string> SquadTagStrings { get; set; }
    }
}
