using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The movement configuration the player chose last for the owner (for example walking or
    /// sprinting); 0 is the default.
    /// </summary>
    public class MovementConfigStorageComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public int Config { get; set; }

        [UsedImplicitly]
        public MovementConfigStorageComponent() {}

        public object Instantiate()
        {
            return new MovementConfigStorageComponent
            {
                Config = Config
            };
        }
    }
}
