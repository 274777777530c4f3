using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Added to the environment entity once the first enemy has been spotted; its presence is the
    /// whole information.
    /// </summary>
    [SavegameRuntimeAddedComponent]
    public class SpottedFirstEnemyComponent : IInstantiableComponent
    {
        // dummy

        [IncludeInSavegame]
        private int Id;

        public SpottedFirstEnemyComponent()
        {
            this.Id = 0;
        }

        public object Instantiate()
        {
            return new SpottedFirstEnemyComponent();
        }
    }
}
