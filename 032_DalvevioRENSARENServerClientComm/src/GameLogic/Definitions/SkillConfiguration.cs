/*
 * Per-skill configuration bundling a cursor, target icon, name, whether target zones are used, the
 * activities run on selection and a serializable activity context.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    public class SkillConfiguration
    {
        public int Id { get; set; }

        public CursorConfiguration Cursor { get; set; }
        public string TargetIcon { get; set; }

        public Activity[] OnSelect { get; set; }
        /// <summary>
        /// Defaults to a new context, so a configuration built without one still carries a non-null
        /// context.
        /// </summary>
        public SerializableActivityContext ActivityContext { get; set; } = new SerializableActivityContext();

        public string Name { get; set; }
        public bool UseTargetZones { get; set; }
    }
}
