/*
 * Base for conditions checked against a RuntimeTriggerContext, with True as a shared condition
 * that is always fulfilled.
 */
using Dalvevio.GameLogic;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public abstract class ATriggerCondition : ICondition<RuntimeTriggerContext>
    {
        public static readonly ICondition<RuntimeTriggerContext> True = TrueCondition<RuntimeTriggerContext>.Instance;

        public abstract bool IsFulfilledBy(RuntimeTriggerContext context);
    }
}
