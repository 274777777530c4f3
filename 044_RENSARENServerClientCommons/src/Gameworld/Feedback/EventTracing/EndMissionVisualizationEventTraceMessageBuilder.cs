/*
 * Builds the trace text for the end of a mission under the title "Ending mission". It writes the
 * outcome heading at level 1, the winning and losing core entity headings at level 2, and their
 * id, player id and template id at level 3. For a winner with id 7, the lines read "  -
 * MissionOutcome", "    - WinningCoreEntity" and "      - Id: 7".
 */
using System.Text;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing {
  public class EndMissionVisualizationEventTraceMessageBuilder : AVisualizationEventTraceMessageBuilder {
    public EndMissionVisualizationEventTraceMessageBuilder(EndMissionVisualizationEvent feedback) 
      : base("Ending mission") {
      mFeedback = feedback;
    }

    protected override void AppendInfoTo(StringBuilder stringBuilder) {
      stringBuilder.AppendInfoLine(1, "MissionOutcome");
      stringBuilder.AppendInfoLine(2, "WinningCoreEntity");
      stringBuilder.AppendInfoLine(3, "Id", mFeedback.MissionOutcome.WinningCoreEntity.Id);
      stringBuilder.AppendInfoLine(3, "PlayerID", mFeedback.MissionOutcome.WinningCoreEntity.PlayerID);
      stringBuilder.AppendInfoLine(3, "AgentTemplateId", mFeedback.MissionOutcome.WinningCoreEntity.AgentTemplateId);

      stringBuilder.AppendInfoLine(2, "LosingCoreEntity");
      stringBuilder.AppendInfoLine(3, "Id", mFeedback.MissionOutcome.LosingCoreEntity.Id);
      stringBuilder.AppendInfoLine(3, "PlayerID", mFeedback.MissionOutcome.LosingCoreEntity.PlayerID);
      stringBuilder.AppendInfoLine(3, "AgentTemplateId", mFeedback.MissionOutcome.LosingCoreEntity.AgentTemplateId);
    }

    private readonly EndMissionVisualizationEvent mFeedback;
  }
}
