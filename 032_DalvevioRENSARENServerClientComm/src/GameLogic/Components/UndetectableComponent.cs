using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Marker: the owner can never be detected by other units.
    /// </summary>
    public class UndetectableComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public UndetectableComponent() {}

        public object Instantiate()
        {
            return new UndetectableComponent();
        }
    }
}
