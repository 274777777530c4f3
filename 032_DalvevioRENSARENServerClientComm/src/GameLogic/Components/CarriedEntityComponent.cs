using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Added at runtime to a unit that carries a body; Entity is the carried body.
    /// </summary>
    [SavegameRuntimeAddedComponent]
    public class CarriedEntityComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public Entity Entity { get; set; }

        [UsedImplicitly]
        public CarriedEntityComponent() {}

        public object Instantiate()
        {
            return new CarriedEntityComponent
            {
                Entity = Entity
            };
        }
    }
}
