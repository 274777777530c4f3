using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// An object a character can look at: the dialogue started when looking at it and the
    /// trigger script run on it.
    /// </summary>
    public class LookatObjectComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public string DialogueId { get; set; }

        [IgnoreInSavegame]
        public ActivityRef[] OnLookAtTriggerScript { get; set; } = new ActivityRef[0];

        /// <summary>
        /// The trigger script is shared with the template; it is never changed at runtime.
        /// </summary>
        public object Instantiate()
        {
            return new LookatObjectComponent
            {
                DialogueId = DialogueId,
                OnLookAtTriggerScript = OnLookAtTriggerScript
            };
        }
    }
}
