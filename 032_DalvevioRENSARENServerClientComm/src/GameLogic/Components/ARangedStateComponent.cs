/*
 * Abstract state component that adds one integer, ListenToStatusValueId, which savegames leave
 * out.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public abstract class ARangedStateComponent : StateComponent
    {
        [IgnoreInSavegame]
        public int ListenToStatusValueId { get; set; }

        protected ARangedStateComponent()
        {
        }
    }
}
