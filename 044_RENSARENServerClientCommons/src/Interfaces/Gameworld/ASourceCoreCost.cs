using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    ///     An cost that is applied to the core of the source.
    /// </summary>
    public abstract class ASourceCoreCost : ACompositeCost
    {
        /// <summary>
        ///     Initializes a new instance of <see cref="ASourceCoreCost" />.
        /// </summary>
        /// <param name="id">The unique identifier of this cost.</param>
        protected ASourceCoreCost(ulong id) : base(id) { }

        /// <summary>
        ///     Gets the adapter for the composite defined by the cost's target.
        /// </summary>
        protected override IContextToIdentifiableCompositeAdapter<ActivityParameters> CompositeAdapter
        {
            get
            {
                // All source core costs resolve the source's core through the shared adapter.
                return SourceCoreAdapter.Instance;
            }
        }
    }
}
