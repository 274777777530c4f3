using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Marker: the owner can be killed silently by a unit it does not see.
    /// </summary>
    public class StealthKillableComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public StealthKillableComponent() {}

        public object Instantiate()
        {
            return new StealthKillableComponent();
        }
    }
}
