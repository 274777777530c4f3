using System.Linq;
using System.Text;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing
{
    /// <summary>
    /// Specific Implementation of a <see cref="AVisualizationEventTraceMessageBuilder"/> for the <see cref="SlotAssignmentInfo"/> event.
    /// </summary>
    public class StartGameworldEventTraceMessageBuilder : AVisualizationEventTraceMessageBuilder
    {
        private readonly SlotAssignmentInfo mSlotAssignmentInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="StartGameworldEventTraceMessageBuilder"/> class.
        /// </summary>
        /// <param name="slotAssignmentInfo">The game world start event to be printed.</param>
        public StartGameworldEventTraceMessageBuilder(SlotAssignmentInfo slotAssignmentInfo)
            : base("Start gameworld")
        {
            this.mSlotAssignmentInfo = slotAssignmentInfo;
        }

        /// <summary>
        /// Appends specific information of the event to the <see cref="StringBuilder" />.
        /// </summary>
        /// <param name="stringBuilder">The string builder.</param>
        protected override void AppendInfoTo(StringBuilder stringBuilder)
        {
            stringBuilder.AppendInfoLine(1, "Slot assignment");
            // The IDs are copied to an array once, so they can be indexed by slot inside the loop.
            ulong[] playerIDs = this.mSlotAssignmentInfo.PlayerIDs.ToArray();
            // The loop is bounded by Count, not by the array length. If Count exceeds the number
            // of player IDs, the indexing throws.
            for (var i = 0; i < this.mSlotAssignmentInfo.Count; i++)
            {
                // Slots are shown 1-based. For example, index 0 prints "Slot 1: Player ID 42".
                stringBuilder.AppendInfoLine(2, $"Slot {i + 1}: Player ID {playerIDs[i]}");
            }
        }
    }
}
