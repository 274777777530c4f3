/*
 * Builds one TickTriggerDefinition for each active TickTriggerComponent in the loaded scenes,
 * copying its id, start-suspension flag, activity id and delta. It returns an empty array when
 * none are found.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export
{
    public class TickTriggerComponentExporter : ITickTriggerComponentExporter
    {
        public TickTriggerDefinition[] ExportTickTriggerDefinitions()
        {
            var ticktriggers = GameObject.FindObjectsOfType<MissionEnd.TickTriggerComponent>();

            if (!ticktriggers.Any())
            {
                return new TickTriggerDefinition[0];
            }

            // Select is lazy; the ToArray call below runs it exactly once.
            var result = ticktriggers.Select(ttc => new TickTriggerDefinition()
            {
                Id = ttc.Id,
                SuspendedOnStart = ttc.SuspendedOnStart,
                ActivityId = ttc.ActivityId,
                Delta = ttc.Delta
            });

            return result.ToArray();
        }
    }
}
