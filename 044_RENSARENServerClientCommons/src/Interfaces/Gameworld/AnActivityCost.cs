using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    ///     Specifies a general model of an ability's cost.
    /// </summary>
    public abstract class AnActivityCost : ASerializableObject, IActivityCost<ActivityParameters>, ICondition<ActivityParameters>
    {
        /// <summary>
        ///     Answers whether the entity represented by <paramref name="context"/> can afford to use ability.
        /// </summary>
        /// <param name="context">The context that provides information about the owner of this ability.</param>
        /// <returns>Whether the entity represented by <paramref name="context"/> can afford to use ability.</returns>
        public abstract bool CanBeAffordedBy(ActivityParameters context);

        /// <summary>
        ///     Deducts the cost from the entity represented by <paramref name="context"/>.
        /// </summary>
        /// <param name="context">The context that provides information about the owner of this ability.</param>
        public abstract void DeductFrom(ActivityParameters context);

        /// <summary>
        ///     Initializes a new instance of <see cref="AnActivityCost" />.
        /// </summary>
        /// <param name="id">The unique identifier of this cost.</param>
        protected AnActivityCost(ulong id) : base(id) { }

        #region Implementation of ICondition

        /// <summary>
        /// Lets a cost serve as a condition; it is fulfilled exactly when the cost can be afforded.
        /// </summary>
        public bool IsFulfilledBy(ActivityParameters testee)
        {
            return CanBeAffordedBy(testee);
        }

        #endregion
    }
}
