/*
 * Contract for keeping spawn preview information per trigger id. The indexer only writes, so reads
 * go through TryGet, whose bool result reports whether an entry for the id was found.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public interface ITriggerPositionComponent : IComponent
    {
        void AddPositionIfTriggerHasId(ITriggerDefinition definition);
        bool TryGet(string triggerId, out SpawnPreviewInformation information);
        SpawnPreviewInformation this[string triggerId] { set; }
    }
}
