using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    ///     An cost that is applied to a composite.
    /// </summary>
    public abstract class ACompositeCost : AnActivityCost
    {
        /// <summary>
        ///     Gets the adapter for the composite defined by the cost's target.
        /// </summary>
        protected abstract IContextToIdentifiableCompositeAdapter<ActivityParameters> CompositeAdapter { get; }

        /// <summary>
        ///     Determines whether the given <paramref name="composite"/> can afford to pay for the cost.
        /// </summary>
        /// <param name="composite">The <see cref="IIdentifiableComposite"/> that the potential cost is tested with.</param>
        /// <returns>Returns true, if the cost can be paid, false otherwise.</returns>
        protected abstract bool CanBeAffordedBy(IIdentifiableComposite composite, ActivityParameters activityParameters);

        /// <summary>
        ///     Deducts the cost from the <paramref name="composite"/> .
        /// </summary>
        /// <param name="composite">The <see cref="IIdentifiableComposite"/> that the cost is deducted from.</param>
        protected abstract void DeductFrom(IIdentifiableComposite composite, ActivityParameters context);

        /// <summary>
        ///     Initializes a new instance of <see cref="ACompositeCost" />.
        /// </summary>
        /// <param name="id">The unique identifier of this cost.</param>
        protected ACompositeCost(ulong id) : base(id) { }

        #region AnActivityCost members

        /// <summary>
        /// Resolves the composite through the subclass's adapter, then passes both the composite
        /// and the original context to the composite overload.
        /// </summary>
        public override bool CanBeAffordedBy(ActivityParameters context)
        {
            return CanBeAffordedBy(CompositeAdapter.ResolveComposite(context), context);
        }

        /// <summary>
        /// Resolves the composite through the same adapter as the affordability check, so the check
        /// and the deduction apply to the same composite.
        /// </summary>
        public override void DeductFrom(ActivityParameters context)
        {
            DeductFrom(CompositeAdapter.ResolveComposite(context), context);
        }

        #endregion
    }
}
