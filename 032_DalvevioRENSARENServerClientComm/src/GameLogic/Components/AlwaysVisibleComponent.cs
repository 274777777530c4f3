/*
 * Marker component added at runtime that holds no data. Its only field is the private Id, which is
 * set to zero and marked for the savegame.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class AlwaysVisibleComponent : IInstantiableComponent
    {
        // dummy

        [IncludeInSavegame]
        private int Id;

        public AlwaysVisibleComponent()
        {
            // No code in this class changes Id from zero.
            this.Id = 0;
        }

        public object Instantiate()
        {
            // Returns a new blank marker and copies nothing from this instance.
            return new AlwaysVisibleComponent();
        }
    }
}
