/*
 * Component marked as added at runtime, with a private Id that starts at 0 and is kept in
 * savegames.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class IsSideSteppingComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        private int Id;

        public IsSideSteppingComponent()
        {
            Id = 0;
        }

        public object Instantiate()
        {
            // Returns a fresh instance without copying Id, so a clone's Id is always 0 from the
            // constructor.
            return new IsSideSteppingComponent();
        }
    }
}
