/*
 * Charges an action cost of standard and movement actions against a composite's status values.
 * CanBeAffordedBy and DeductFrom both first work out how many movement actions the composite
 * lacks, and they shift that shortfall onto the standard-action charge. Because both use the same
 * split, the affordability check and the deduction agree. DeductFrom then reports the remaining
 * action counts and the Movement attribute as action feedback.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.GameLogic.Costs
{
    public class ActionCost : ASourceCost
    {
        public int StandardActions { get; set; }
        public int MovementActions { get; set; }

        public ActionCost()
            : base(GameLogicIDs.CombatFormulaIdentifiers.ActionCost)
        { }

        /// <summary>
        /// Both properties are named by string, so renaming either property must be mirrored here.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                yield return SerializableMemberUtility.CreateForProperty(this, "StandardActions");
                yield return SerializableMemberUtility.CreateForProperty(this, "MovementActions");
            }
        }

        /// <summary>
        /// A composite whose health truncates to 0 as an int cannot pay. Otherwise an AndCondition
        /// requires both the movement delta and the standard delta to be fulfillable.
        /// </summary>
        protected override bool CanBeAffordedBy(IIdentifiableComposite composite, ActivityParameters activityParameters)
        {
            var healthValue = composite.SingleComponent<StatusValueContainer>()[StatusValueProperties.Health.ID];
            if ((int)healthValue.Current == 0)
            {
                return false;
            }
            var amountOfStandardActionsThatNeedToBeConvertedToMovementActions = AmountOfStandardActionsThatNeedToBeConvertedToMovementActions(composite);
            var movementCost = MovementActions - amountOfStandardActionsThatNeedToBeConvertedToMovementActions;
            var standardCost = StandardActions + amountOfStandardActionsThatNeedToBeConvertedToMovementActions;
            AndCondition<IComposite> condition = new AndCondition<IComposite>
            {
                new StatusValueOperationCondition(StatusValueDefinitions.MovementActions, -movementCost),
                new StatusValueOperationCondition(StatusValueDefinitions.StandardActions, -standardCost)
            };
            return condition.IsFulfilledBy(composite);
        }

        /// <summary>
        /// Returns the gap between the MovementActions cost and the composite's current movement
        /// actions, or 0 when the current value covers it. Example: a cost of 3 with 1 movement
        /// action left gives 2, so the callers charge 1 movement action and StandardActions + 2
        /// standard actions.
        /// </summary>
        private int AmountOfStandardActionsThatNeedToBeConvertedToMovementActions(IIdentifiableComposite composite)
        {
            // Despite the local's name, this reads the MovementActions status value, truncated to
            // int.
            int standardActions = (int)composite.SingleComponent<StatusValueContainer>()[StatusValueProperties.MovementActions.ID].Current;
            return (standardActions > MovementActions) ? 0 : (MovementActions - standardActions);
        }

        /// <summary>
        /// Recomputes the shortfall from the current values and applies both deltas in one
        /// CombinedOperation. It performs no health or affordability check itself.
        /// </summary>
        protected override void DeductFrom(IIdentifiableComposite composite, ActivityParameters context)
        {
            var amountOfStandardActionsThatNeedToBeConvertedToMovementActions = AmountOfStandardActionsThatNeedToBeConvertedToMovementActions(composite);
            var movementCost = MovementActions - amountOfStandardActionsThatNeedToBeConvertedToMovementActions;
            var standardCost = StandardActions + amountOfStandardActionsThatNeedToBeConvertedToMovementActions;
            CombinedOperation operation = new CombinedOperation
            {
                new StatusValueOperation(StatusValueDefinitions.MovementActions, -movementCost),
                new StatusValueOperation(StatusValueDefinitions.StandardActions, -standardCost)
            };

            operation.ApplyTo(composite);

            // The feedback reads the values after the operation has been applied, so it reports
            // what is left, not what was spent.
            var statusValues = composite.SingleComponent<StatusValueContainer>();
            var attributes = composite.SingleComponent<AttributeContainer>();
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, new ActionEffectFeedback(statusValues[StatusValueProperties.StandardActions.ID].Current, statusValues[StatusValueProperties.MovementActions.ID].Current, attributes[Attributes.Movement.ID].Value));
        }
    }
}
