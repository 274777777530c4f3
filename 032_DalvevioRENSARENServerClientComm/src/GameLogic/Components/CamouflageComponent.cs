using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Marker: the owner is hidden by the concealing cover of the map around it.
    /// </summary>
    public class CamouflageComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public CamouflageComponent() {}

        public object Instantiate()
        {
            return new CamouflageComponent();
        }
    }
}
