using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    /// <summary>
    ///     Hidden nodes only appear in the worldmap after all member agents are visible for the player (discovered)
    /// </summary>
    public class NodeHiddenComponent : IInstantiableComponent
    {
        /// <summary>
        /// Has no data; its presence alone marks the node, so a new empty instance is enough.
        /// </summary>
        public object Instantiate()
        {
            return new NodeHiddenComponent();
        }
    }
}
