/*
 * Stores an owning entity in the savegame and is marked as a component added at runtime;
 * Instantiate copies Owner into the clone unchanged.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class OwnerComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public Entity Owner { get; set; }

        public object Instantiate()
        {
            // A null Owner is copied as null.
            return new OwnerComponent
            {
                Owner = Owner
            };
        }
    }
}
