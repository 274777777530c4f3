using System.Text;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing
{
    /// <summary>
    /// Specific Implementation of a <see cref="AVisualizationEventTraceMessageBuilder"/> for the <see cref="CharacterSpawnCandidates"/> event.
    /// </summary>
    public class CharacterSpawnInfosEventTraceMessageBuilder : AVisualizationEventTraceMessageBuilder
    {
        /// <summary>
        /// The spawn candidates are kept by reference, so the trace reflects their state when
        /// ToLogMessage runs, not when this builder was constructed.
        /// </summary>
        private readonly CharacterSpawnCandidates mCharacterSpawnCandidates;

        /// <summary>
        /// Initializes a new instance of the <see cref="CharacterSpawnInfosEventTraceMessageBuilder"/> class.
        /// </summary>
        /// <param name="characterSpawnCandidates">The initiate agent spawn event to be printed.</param>
        public CharacterSpawnInfosEventTraceMessageBuilder(CharacterSpawnCandidates characterSpawnCandidates)
            : base("Initiate agent spawn")
        {
            this.mCharacterSpawnCandidates = characterSpawnCandidates;
        }

        /// <summary>
        /// Appends specific information of the event to the <see cref="StringBuilder" />.
        /// </summary>
        /// <param name="stringBuilder">The string builder.</param>
        protected override void AppendInfoTo(StringBuilder stringBuilder)
        {
            // Indent level 1 holds the player fields, level 2 holds each candidate, and level 3
            // holds each start position, so nesting in the log mirrors the data.
            stringBuilder.AppendInfoLine(1, "Player ID", this.mCharacterSpawnCandidates.PlayerId);
            stringBuilder.AppendInfoLine(1, "Character loadout");
            // With no candidates, only the player ID and the "Character loadout" heading are
            // written.
            foreach (var spawnInfo in this.mCharacterSpawnCandidates)
            {
                stringBuilder.AppendInfoLine(2, "Index", spawnInfo.Index);
                stringBuilder.AppendInfoLine(2, "Movement Range", spawnInfo.MovementRange);
                stringBuilder.AppendInfoLine(2, "Start Positions");
                // Every start position gets its own line. An empty list leaves the "Start
                // Positions" heading with nothing under it.
                foreach (var position in spawnInfo.StartPositions)
                    stringBuilder.AppendInfoLine(3, "Position", position);
                stringBuilder.AppendInfoLine(2, "Alternative Spawn Area", spawnInfo.AlternativeSpawnArea);
                // The character data writes its own lines at level 2, so they line up with this
                // candidate's other fields.
                spawnInfo.CharacterData.AppendTo(stringBuilder, 2);
            }
        }
    }
}
