/*
 * Component whose only saved value is the Armed flag, which starts true.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class BerserkerComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public bool Armed { get; set; } = true;

        [UsedImplicitly]
        public BerserkerComponent()
        {
        }

        public object Instantiate()
        {
            // A fresh instance, so the copy's Armed is true even when this instance has been
            // disarmed.
            return new BerserkerComponent();
        }
    }
}
