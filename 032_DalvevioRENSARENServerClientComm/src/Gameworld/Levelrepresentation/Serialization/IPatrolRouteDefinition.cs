using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    /// <summary>
    /// A route that refers to its points by id.
    /// </summary>
    public interface IPatrolRouteDefinition
    {
        string ID {get;}

        /// <summary>
        /// The ordered point ids; these are what gets serialized.
        /// </summary>
        List<string> PatrolPointIDs { get; }

        /// <summary>
        /// The resolved point objects, excluded from serialization and rebuilt from PatrolPointIDs.
        /// </summary>
        [fsIgnore]
        List<PatrolPointDefinition> PatrolPointDefinitions { get; }

        /// <summary>
        /// Gets/sets the AreaOfInterestDefinition
        /// </summary>
        IAreaOfInterestDefinition AreaOfInterestDefinition { get; set; }

        /// <summary>
        /// Contains tags, concatenated with separator, for squad manager.
        /// </summary>
        List<string> TagStrings { get; set; }
    }
}
