/*
 * A trigger scope that consumes only triggers whose scope is also a mission scope.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Trigger
{
    public class MissionTriggerScope : ITriggerScope
    {
        internal MissionTriggerScope()
        {
        }

        public bool ShouldBeConsumed(ITriggerScope scope)
        {
            // Matches on exact runtime type. A null scope throws NullReferenceException.
            return scope.GetType() == this.GetType();
        }
    }
}
