/*
 * Pairs a condition that decides whether a payer can afford something with an operation that
 * performs the deduction. ItemCost builds that pair from one item blueprint and quantity.
 */
namespace Dalvevio.GameLogic.Costs
{
    using Dalvevio.Core.Compatibility;
    using Dalvevio.GameLogic.Conditions;
    using Dalvevio.GameLogic.Effects;
    using Dalvevio.GameLogic.Framework;
    using Dalvevio.GameLogic.Items;
    using Dalvevio.GameLogic.Operations;
    using System.Collections.Generic;


    public class Cost : ICost
    {
        public Cost(ICondition<IComposite> condition, AnOperation operation)
        {
            Condition = condition;
            Operation = operation;
        }

        public bool CanBeAffordedBy(IComposite payer)
        {
            return Condition.IsFulfilledBy(payer);
        }

        public IEnumerable<AnOperationFeedback> DeductFrom(IComposite payer)
        {
            // Applies Operation without consulting Condition, so affordability has to be checked
            // separately before deducting.
            return Operation.ApplyTo(payer);
        }


        public ICondition<IComposite> Condition { get; set; }
        public AnOperation Operation { get; set; }
    }


    public class ItemCost : Cost
    {
        /// <summary>
        /// The same blueprint and quantity feed both the has-item check and the take-item
        /// operation, so the two stay in step.
        /// </summary>
        public ItemCost(ItemBlueprint blueprint, uint quantity)
            : base(new HasItemCondition(blueprint, quantity), new TakeItemOperation(blueprint, quantity))
        {
        }
    }
}
