/*
 * Marker component with no data. Instantiate returns a new empty instance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class DevelopmentOnlyComponent : IInstantiableComponent
    {
        public object Instantiate()
        {
            return new DevelopmentOnlyComponent();
        }
    }
}
