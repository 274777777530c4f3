/*
 * A trigger scope that consumes only triggers whose scope is also a game-logic scope.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Trigger
{
    public class GamelogicTriggerScope : ITriggerScope
    {
        internal GamelogicTriggerScope()
        {
        }

        public bool ShouldBeConsumed(ITriggerScope scope)
        {
            // Compares exact runtime types, so subclasses do not match. A null scope throws
            // NullReferenceException.
            return scope.GetType() == this.GetType();
        }
    }
}
