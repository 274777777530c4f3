/*
 * Inverts a condition by wrapping the given instance as InnerCondition of a new NotCondition.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public static class ASourceConditionExtensions
    {
        public static ASourceCondition Negated(this ASourceCondition self)
        {
            return new NotCondition
            {
                InnerCondition = self
            };
        }
    }
}
