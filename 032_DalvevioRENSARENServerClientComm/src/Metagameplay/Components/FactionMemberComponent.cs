/*
 * Marks an entity as a faction member by FactionId, the only value that is saved and copied.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    public class FactionMemberComponent : IInstantiableComponent
    {
        [IncludeInSavegame] public int FactionId;

        /// <summary>
        /// The resolved Faction is not saved, not serialized and not copied by Instantiate, so a
        /// new or loaded instance holds null here until it is set from FactionId.
        /// </summary>
        [IgnoreInSavegame]
        [fsIgnore]
        public Faction Faction { get; set; }

        [UsedImplicitly]
        public FactionMemberComponent()
        {
        }

        public object Instantiate()
        {
            return new FactionMemberComponent
            {
                FactionId = FactionId
            };
        }
    }
}
