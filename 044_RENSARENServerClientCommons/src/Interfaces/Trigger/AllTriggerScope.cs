/*
 * A trigger scope that consumes triggers from every scope.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Trigger
{
    public class AllTriggerScope : ITriggerScope
    {
        internal AllTriggerScope()
        {
        }

        /// <summary>
        /// Never reads scope, so it returns true even for null.
        /// </summary>
        public bool ShouldBeConsumed(ITriggerScope scope)
        {
            return true;
        }
    }
}
