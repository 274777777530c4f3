/*
 * Carries spawn settings such as spawn point id, team, template, position, view direction, turn
 * phase and status-value reactions on top of the base context's number and string maps.
 */
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
    public class SpawnTriggerActivityContext : ATriggerActivityContext
    {
        public int SpawnPointId { get; set; }
        public int TeamId { get; set; }
        public ulong TemplateId { get; set; }

        public IntVector2D SpawnPoint { get; set; }

        public IntVector2D ViewDirection { get; set; }

        public TurnPhase TurnPhase { get; set; }

        public StatusValueThreshold StatusValueThreshold { get; set; }

        public OnDeathActivity OnDeathActivity { get; set; }

        public StatusValueDependentActivity[] StatusValueDependentActivities { get; set; }

        /// <summary>
        /// Passes the float map first and the string map second, both built with
        /// AotCompatibleComparer&lt;string&gt;; StatusValueDependentActivities starts as an empty
        /// array while StatusValueThreshold starts null.
        /// </summary>
        public SpawnTriggerActivityContext()
            : base(new Dictionary<string, float>(new AotCompatibleComparer<string>()),
                   new Dictionary<string, string>(new AotCompatibleComparer<string>()))
        {
            StatusValueDependentActivities = new StatusValueDependentActivity[0];
        }
    }
}
