/*
 * Marker component with no data. Its presence on an entity is the only information it carries.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class CanStealthKillComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public CanStealthKillComponent()
        {
        }

        public object Instantiate()
        {
            // Returns a new empty instance, since there is no state to copy.
            return new CanStealthKillComponent();
        }
    }
}
