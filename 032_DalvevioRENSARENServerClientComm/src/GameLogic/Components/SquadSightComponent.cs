using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Marker: the owner also sees what its teammates see (squad sight).
    /// </summary>
    public class SquadSightComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public SquadSightComponent() {}

        public object Instantiate()
        {
            return new SquadSightComponent();
        }
    }
}
