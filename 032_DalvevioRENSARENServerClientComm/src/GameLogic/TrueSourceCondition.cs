/*
 * Condition that holds for every context, including a null one.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class TrueSourceCondition : ASourceCondition
    {
        public TrueSourceCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return true;
        }
    }
}
