using System.Text;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing
{
    /// <summary>
    /// Specific Implementation of a <see cref="AVisualizationEventTraceMessageBuilder"/> for the <see cref="CharacterSpawnVisualizationEvent"/> event.
    /// </summary>
    public class CharacterSpawnVisualizationEventTraceMessageBuilder : AVisualizationEventTraceMessageBuilder
    {
        /// <summary>
        /// The event is held by reference and read only when the message is built.
        /// </summary>
        private readonly CharacterSpawnVisualizationEvent mEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="CharacterSpawnVisualizationEventTraceMessageBuilder"/> class.
        /// </summary>
        /// <param name="event">The agent spawn event to be printed.</param>
        public CharacterSpawnVisualizationEventTraceMessageBuilder(CharacterSpawnVisualizationEvent @event)
            : base("Spawning agent")
        {
            this.mEvent = @event;
        }

        /// <summary>
        /// Appends specific information of the event to the <see cref="StringBuilder" />.
        /// </summary>
        /// <param name="stringBuilder">The string builder.</param>
        protected override void AppendInfoTo(StringBuilder stringBuilder)
        {
            stringBuilder.AppendInfoLine(1, "ID", this.mEvent.AgentId);
            stringBuilder.AppendInfoLine(1, "Player ID", this.mEvent.PlayerId);
            stringBuilder.AppendInfoLine(1, "Team ID", this.mEvent.TeamID);
            stringBuilder.AppendInfoLine(1, "World position", this.mEvent.WorldPosition);
            // Character data and its visualization data are both written at level 1, alongside the
            // agent's ID fields rather than nested under them.
            this.mEvent.CharacterData.AppendTo(stringBuilder, 1);
            this.mEvent.CharacterData.VisualizationData.AppendTo(stringBuilder, 1);
            stringBuilder.AppendInfoLine(1, "Skill loadout");
            // Each skill writes itself at level 2 under the "Skill loadout" heading. An empty
            // loadout leaves only the heading.
            foreach (var skill in this.mEvent.SkillLoadout)
                skill.AppendTo(stringBuilder, 2);
        }
    }
}
