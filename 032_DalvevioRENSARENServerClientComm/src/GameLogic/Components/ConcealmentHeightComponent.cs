using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// How high the owner reaches when it hides: cover at a link hides it when the cover reaches
    /// at least the owner's cell height plus ConcealmentHeight.
    /// </summary>
    public class ConcealmentHeightComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public float ConcealmentHeight { get; set; }

        [UsedImplicitly]
        public ConcealmentHeightComponent() {}

        public object Instantiate()
        {
            return new ConcealmentHeightComponent
            {
                ConcealmentHeight = ConcealmentHeight
            };
        }
    }
}
