using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    /// <summary>
    /// Holds this faction's stance towards other factions, keyed by faction id. It is rebuilt from
    /// the template, not saved.
    /// </summary>
    public class FactionRelationshipComponent : IInstantiableComponent
    {
        [IgnoreInSavegame] public Dictionary<int, FactionRelationship> Map = new Dictionary<int, FactionRelationship>();

        [UsedImplicitly]
        public FactionRelationshipComponent()
        {
        }

        public object Instantiate()
        {
            return new FactionRelationshipComponent
            {
                Map = Map
            };
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate faction id. Returns this so calls can be chained.
        /// </summary>
        public FactionRelationshipComponent Add(int factionId, FactionRelationship relationship)
        {
            Map.Add(factionId, relationship);
            return this;
        }

        /// <summary>
        /// A faction with no entry counts as neutral rather than causing an error.
        /// </summary>
        public FactionRelationship Get(int factionId)
        {
            return Map.ContainsKey(factionId) ? Map[factionId] : FactionRelationship.Neutral;
        }
    }
}
