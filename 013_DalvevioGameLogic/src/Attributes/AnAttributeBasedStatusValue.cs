/*
 * Holds a mutable current amount with an Id. Both Modify and Set clamp the new amount through
 * CapValueFunction. Each returns feedback with the requested delta, the change actually applied,
 * and the old and new amounts. Subclasses define what Reset restores, and SourceAttribute is kept
 * for their use.
 */
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Attributes
{
    public abstract class AnAttributeBasedStatusValue : IStatusValue
    {
        /// <summary>
        /// Leaves CapValueFunction and SourceAttribute unset, so both must be assigned before
        /// Modify, Set or Reset is called.
        /// </summary>
        protected AnAttributeBasedStatusValue()
        {
        }

        protected AnAttributeBasedStatusValue(ulong id, IAttribute sourceAttribute)
        {
            Id = id;
            SourceAttribute = sourceAttribute;
            CapValueFunction = IdentityFloatFunction.Instance;
        }

        protected IAttribute SourceAttribute { get; set; }

        #region IStatusValue Members

        public ulong Id { get; protected set; }

        public float Current { get; protected set; }
        
        public StatusValueChangedFeedback Modify(float delta)
        {
            float oldCurrent = Current;
            Current = CapValueFunction.Execute(Current + delta);
            // The requested and applied deltas can differ. For example, with Current at 8 and a
            // cap at 10, Modify(5) leaves Current at 10 and reports a delta of 5 with 2 applied.
            return new StatusValueChangedFeedback(Id, delta, Current - oldCurrent, oldCurrent, Current);
        }

        public StatusValueChangedFeedback Set(float value)
        {
            float oldCurrent = Current;
            // The requested delta is measured against the old Current, before capping.
            float delta = value - Current;
            Current = CapValueFunction.Execute(value);
            return new StatusValueChangedFeedback(Id, delta, Current - oldCurrent, oldCurrent, Current);
        }

        #endregion

        #region Implementation of IStatusValue

        public IFloatFunction CapValueFunction { get; set; }

        #endregion

        #region Reset

        public abstract void Reset();

        #endregion
    }
}
