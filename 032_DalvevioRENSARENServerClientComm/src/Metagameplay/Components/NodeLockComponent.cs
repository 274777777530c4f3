using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    /// <summary>
    ///     If a faction is in the list, they can access the node. If the list is empty, anyone can access the node.
    /// </summary>
    public class NodeLockComponent : IInstantiableComponent
    {
        /// <summary>
        /// Each instance gets its own copy through ToList, so changing one node's access does not
        /// change the template or other nodes.
        /// </summary>
        [IncludeInSavegame] public List<int> LockedFactions { get; set; } = new List<int>(0);

        [UsedImplicitly]
        public NodeLockComponent()
        {
        }

        public object Instantiate()
        {
            return new NodeLockComponent
            {
                LockedFactions = LockedFactions.ToList()
            };
        }
    }
}
