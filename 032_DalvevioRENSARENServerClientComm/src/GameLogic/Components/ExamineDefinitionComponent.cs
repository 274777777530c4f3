using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// An object that can be examined: Identifier names the dialogue started on examining, and
    /// the trigger script runs with the examining character as source.
    /// </summary>
    public class ExamineDefinitionComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public string Identifier { get; set; }

        [IgnoreInSavegame]
        public ActivityRef[] OnExamineTriggerScript { get; set; } = new ActivityRef[0];

        /// <summary>
        /// The trigger script is shared with the template; it is never changed at runtime.
        /// </summary>
        public object Instantiate()
        {
            return new ExamineDefinitionComponent
            {
                Identifier = Identifier,
                OnExamineTriggerScript = OnExamineTriggerScript
            };
        }
    }
}
