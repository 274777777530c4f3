/*
 * Component with no data; Instantiate returns a new empty instance, so copies hold no state.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class FieldOfViewSightComponent : IInstantiableComponent
    {
        public object Instantiate()
        {
            return new FieldOfViewSightComponent();
        }
    }
}
