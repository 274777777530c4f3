/*
 * Marker component with no fields. Instantiate returns a new empty instance, so having the
 * component is the only information it carries.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class ConcealedInFarDetectionRangeComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public ConcealedInFarDetectionRangeComponent()
        {
        }

        public object Instantiate()
        {
            return new ConcealedInFarDetectionRangeComponent();
        }
    }
}
