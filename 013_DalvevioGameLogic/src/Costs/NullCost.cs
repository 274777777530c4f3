/*
 * Provides one shared cost that is always affordable and deducts nothing, exposed through the
 * Instance the static constructor creates.
 */
namespace Dalvevio.GameLogic.Costs
{
    using Dalvevio.Core.Compatibility;
    using Dalvevio.GameLogic.Conditions;
    using Dalvevio.GameLogic.Effects;
    using Dalvevio.GameLogic.Framework;
    using Dalvevio.GameLogic.Operations;
    using System.Collections.Generic;


    public class NullCost : ICost
    {
        /// <summary>
        /// Private, so Instance is the only NullCost there is.
        /// </summary>
        private NullCost()
        {
        }

        public static NullCost Instance { get; private set; }
        
        public ICondition<IComposite> Condition { get { return TrueCondition<IComposite>.Instance; } }
        public AnOperation Operation { get { return NullOperation.Instance; } }

        public bool CanBeAffordedBy(IComposite payer)
        {
            return true;
        }

        public IEnumerable<AnOperationFeedback> DeductFrom(IComposite payer)
        {
            // Returns the shared empty feedback sequence without running NullOperation.
            return AnOperationFeedback.Empty;
        }

        static NullCost()
        {
            Instance = new NullCost();
        }
    }
}
