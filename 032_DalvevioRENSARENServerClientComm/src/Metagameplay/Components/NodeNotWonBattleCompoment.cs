using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    /// <summary>
    ///     Used to determine if a battle node was won during the battles that are tied to it. Battle nodes need to track this
    ///     because it can possibly last for multiple levels and units may reside in the node during these battles.
    /// </summary>
    public class NodeNotWonBattleCompoment : IInstantiableComponent
    {
        /// <summary>
        /// Has no data; adding or removing the component is the whole signal.
        /// </summary>
        public object Instantiate()
        {
            return new NodeNotWonBattleCompoment();
        }
    }
}
