/*
 * Serializable trigger definition for an area of interest. It holds teams, activation conditions,
 * a trigger area of grid cells, a fixed priority plus a settable dynamic one, and tag strings.
 * Patrol routes, guard points and connected area ids are marked fsIgnore, so FullSerializer
 * neither writes nor reads them.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface IAreaOfInterestDefinition : ITriggerDefinition
    {
        int[] Team { get; }

        string GameObject { get; }

        StatusValueTriggerCondition[] ActivationConditions { get; }

        IEnumerable<IntVector2D> TriggerArea { get; }

        AreaOfInterestPriority Priority { get; }

        int DynamicPriority { get; set; }

        [fsIgnore]
        List<PatrolRouteDefinition> PatrolRouteDefinitions { get; }

        [fsIgnore]
        List<GuardPointDefinition> GuardPointDefinitions { get; }
        
        [fsIgnore]
        List<string> ConnectedAreasOfInterestIDs { get; }

        /// <summary>
        /// Contains tags, concatenated with separator, for squad manager.
        /// </summary>
        List<string> TagStrings { get; set; }
    }
}
