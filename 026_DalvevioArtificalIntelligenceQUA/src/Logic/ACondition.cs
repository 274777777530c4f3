/*
 * Base for composable conditions: each instance keeps a list of child conditions with the same
 * context and result types, and subclasses implement Evaluate to compute a TReturn from a
 * TContext.
 */
using System.Collections.Generic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Logic
{
    public abstract class ACondition<TContext, TReturn>
    {
        #region Fields
        protected List<ACondition<TContext, TReturn>> Conditions;
        #endregion

        #region Constructors
        public ACondition()
        {
            Conditions = new List<ACondition<TContext, TReturn>>();
        }

        public ACondition(ACondition<TContext, TReturn> condition)
        {
            Conditions = new List<ACondition<TContext, TReturn>> {condition};
        }

        /// <summary>
        /// Copies the array into a new list, so later changes to the caller's array do not reach
        /// Conditions.
        /// </summary>
        public ACondition(params ACondition<TContext, TReturn>[] conditions)
        {
            Conditions = new List<ACondition<TContext, TReturn>>(conditions);
        }
        #endregion

        #region Methods
        public abstract TReturn Evaluate(TContext context);
        #endregion
    }
}
