using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    /// <summary>
    /// Raised before a skill runs, so listeners see the activity before any outcome exists.
    /// </summary>
    public class SkillWillExecuteEvent : IEvent {
        /// <summary>
        /// Gets the activity that will be executed
        /// </summary>
        public Activity Activity;

        /// <summary>
        /// Gets the skill what will be executed
        /// </summary>
        public SkillDefinition Skill;

        /// <summary>
        /// Gets the entity what executed the activity
        /// </summary>
        public Entity Source;
    }
}
