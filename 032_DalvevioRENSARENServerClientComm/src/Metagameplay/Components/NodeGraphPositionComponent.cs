/*
 * Stores a single NodeId string that is saved and copied by Instantiate; it is marked
 * SavegameRuntimeAddedComponent, as BreadCrumbComponent is.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    [SavegameRuntimeAddedComponent]
    public class NodeGraphPositionComponent : IInstantiableComponent
    {
        /// <summary>
        /// Null until set; Instantiate copies whatever value is present, including null.
        /// </summary>
        [IncludeInSavegame] public string NodeId { get; set; }

        [UsedImplicitly]
        public NodeGraphPositionComponent()
        {
        }

        public object Instantiate()
        {
            return new NodeGraphPositionComponent
            {
                NodeId = NodeId
            };
        }
    }
}
