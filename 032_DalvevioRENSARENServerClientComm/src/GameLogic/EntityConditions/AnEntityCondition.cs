/*
 * Base for conditions tested against entity calculation parameters. Subclasses supply
 * IsFulfilledBy, and ToString yields the concrete type name, for example AndCondition.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public abstract class AnEntityCondition : IEntityCondition
    {
        public abstract bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters);

        public override string ToString()
        {
            return this.GetType().Name;
        }
    }
}
