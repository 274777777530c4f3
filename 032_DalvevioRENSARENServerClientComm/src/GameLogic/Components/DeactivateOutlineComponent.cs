/*
 * Marker component added at runtime that holds no data. Its only field is a private Id, which is
 * set to zero and marked for the savegame.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class DeactivateOutlineComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        private int Id;

        [UsedImplicitly]
        public DeactivateOutlineComponent()
        {
            // No code in this class changes Id from zero.
            Id = 0;
        }

        public object Instantiate()
        {
            return new DeactivateOutlineComponent();
        }
    }
}
