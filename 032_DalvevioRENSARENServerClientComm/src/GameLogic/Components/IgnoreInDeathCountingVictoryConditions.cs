/*
 * Component with no data; Instantiate returns a new empty instance, so copying carries nothing
 * over.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class IgnoreInDeathCountingVictoryConditions : IInstantiableComponent
    {
        public object Instantiate()
        {
            return new IgnoreInDeathCountingVictoryConditions();
        }
    }
}
