/*
 * A marker component that carries only a private Id marked IncludeInSavegame; the constructor sets
 * it to 0, and Instantiate returns a new instance with that same default.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class IsPlayerAgentComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        private int Id;

        [UsedImplicitly]
        public IsPlayerAgentComponent ()
        {
            Id = 0;
        }

        public object Instantiate ()
        {
            return new IsPlayerAgentComponent ();
        }
    }
}
