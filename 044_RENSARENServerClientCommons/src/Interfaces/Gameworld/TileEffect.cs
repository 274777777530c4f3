/*
 * Describes an effect placed on a grid tile: an activity id run on entry, flags for stopping,
 * walking, cover, target removal and positivity, a visualization hint and a tutorial id. All of
 * these are exposed to JSON through an explicit member map.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class TileEffect : IIdentifiable, JsonFx.Json.IJsonSerializableObject
    {
        public ulong Id { get; set; }
        public ulong ActivityOnEnter { get; set; }
        public string VisualizatonHint { get; set; }
        public bool IsStopper { get; set; }
        public bool IsWalkable { get; set; }
        public CellCoverType CoverType { get; set; }
        public bool RemovesTarget { get; set; }
        public bool IsPositive { get; set; }
        public string TutorialId { get; set; }

        public TileEffect()
        {
            // Only the hint gets a non-null default; TutorialId stays null until it is set or read
            // from JSON.
            VisualizatonHint = string.Empty;
        }

        #region Implementation of IJsonSerializableObject

        /// <summary>
        /// Each call builds a new map of all nine properties, keyed by their exact property names,
        /// with VisualizatonHint spelled as it stands, so renaming a property needs its key and
        /// member name changed together.
        /// </summary>
        public IDictionary<string, JsonFx.Json.SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, JsonFx.Json.SerializableMember>
            {
                { "ActivityOnEnter", new JsonFx.Json.SerializableMember(this, "ActivityOnEnter") },
                { "VisualizatonHint", new JsonFx.Json.SerializableMember(this, "VisualizatonHint") },
                { "Id", new JsonFx.Json.SerializableMember(this, "Id") },
                { "IsStopper", new JsonFx.Json.SerializableMember(this, "IsStopper") },
                { "IsWalkable", new JsonFx.Json.SerializableMember(this, "IsWalkable") },
                { "CoverType", new JsonFx.Json.SerializableMember(this, "CoverType") },
                { "RemovesTarget", new JsonFx.Json.SerializableMember(this, "RemovesTarget") },
                { "IsPositive", new JsonFx.Json.SerializableMember(this, "IsPositive") },
                { "TutorialId", new JsonFx.Json.SerializableMember(this, "TutorialId") }
            };
        }

        #endregion
    }
}
