using System.Collections.Generic;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Effects;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Framework
{
    /// <summary>
    /// An activity an mob can do, which might trigger calculations, impose a cost, check conditions s.t. making a <see cref="Effect{T}"/> happen. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class Activity<T> : IJsonSerializableObject, IIdentifiable where T : class
    {

        #region IJsonSerializableObject

        public abstract IDictionary<string, SerializableMember> GetMemberMap();
        #endregion

        #region Members

        /// <summary>
        /// Its unique identifier.
        /// </summary>
        public ulong Id { get; set; }

        /// <summary>
        /// Any calculation that you'd like to be run before testing conditions and deducting costs.
        /// </summary>
        public ICalculation<T> PreCalculation { get; set; }

        /// <summary>
        /// Desired cost of the ability.
        /// </summary>
        public IActivityCost<T> Cost { get; set; }

        /// <summary>
        /// Condition that must be true to be able to use this skill.
        /// </summary>
        public AndCondition<T> Condition { get; set; }

        /// <summary>
        /// Any calculation that you'd like to be run after testing conditions and deducting costs.
        /// </summary>
        public ICalculation<T> Calculation { get; set; }

        /// <summary>
        /// What happens when we run this <see cref="Activity{T}"/> - consuming any potential <see cref="Cost"/>.
        /// </summary>
        public IEffect<T> Effect { get; set; }
        #endregion

        /// <summary>
        /// Null objects are set as defaults so the runner never has to check for null. With these
        /// defaults, an activity always succeeds and does nothing.
        /// </summary>
        protected Activity()
        {
            Effect = new NullEffect<T>();
            Calculation = new NullCalculation<T>();
            PreCalculation = new NullCalculation<T>();
            // One condition that is always true, so an activity with no other conditions passes.
            Condition = new AndCondition<T> {TrueCondition<T>.Instance};
            Cost = new NullActivityCost<T>();
        }

        /// <summary>
        /// Run pays the cost and applies effects only when every check passes.
        /// </summary>
        public ActivityFeedback<T> Run(T context)
        {
            return new ActivityRunner<T>(this, context).Run();
        }

        /// <summary>
        /// DryRun still runs both calculations, so it can change the context. It never pays the
        /// cost or applies effects.
        /// </summary>
        public ActivityFeedback<T> DryRun(T context)
        {
            return new ActivityRunner<T>(this, context).DryRun();
        }
    }
}
