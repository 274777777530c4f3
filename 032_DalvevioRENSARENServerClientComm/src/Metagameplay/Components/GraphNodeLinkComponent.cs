/*
 * Holds a reference to a linked node entity, set only through the constructor because the property
 * has no setter; the parameterless constructor leaves it null.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    [IgnoreForCoverage]
    [CannotDeactivate]
    public class GraphNodeLinkComponent : global::RENSAREN.Core.Compatibility.Components.IComponent
    {
        /// <summary>
        /// Not saved, and since this class has no Instantiate method, nothing in it copies the
        /// link.
        /// </summary>
        [IgnoreInSavegame]
        public Entity LinkedNode { get; }

        [UsedImplicitly]
        public GraphNodeLinkComponent()
        {
        }

        public GraphNodeLinkComponent(Entity node)
        {
            LinkedNode = node;
        }
    }
}
