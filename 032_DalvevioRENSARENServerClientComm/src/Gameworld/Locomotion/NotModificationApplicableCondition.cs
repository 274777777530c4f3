/*
 * Inverts another IModificationApplicableCondition, so an entity passes exactly when Inner rejects
 * it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    /// <summary>
    /// Negation condition for <see cref="IModificationApplicableCondition"/>
    /// </summary>
    public class NotModificationApplicableCondition : IModificationApplicableCondition
    {
        #region Properties

        /// <summary>
        /// Must be assigned before IsFulfilledBy is called. No constructor sets it, and it is read
        /// without a null check.
        /// </summary>
        public IModificationApplicableCondition Inner { get; set; }

        #endregion

        #region Public Methods and Operators

        public bool IsFulfilledBy(Entity testee)
        {
            return !this.Inner.IsFulfilledBy(testee);
        }

        #endregion
    }
}
