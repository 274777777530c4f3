/*
 * Builds the trace text for an agent movement, titled "Agent moves": the agent id and final
 * position, the action scope block, and then the evaluated path with its ambush flag and every
 * position it passes through.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using System.Text;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing {
  public class AgentMovementVisualizationEventTraceMessageBuilder : AVisualizationEventTraceMessageBuilder {
    public AgentMovementVisualizationEventTraceMessageBuilder(AgentMovementVisualizationEvent @event) 
      : base("Agent moves") {
      mEvent = @event;
    }

    protected override void AppendInfoTo(StringBuilder stringBuilder) {
      stringBuilder.AppendInfoLine(1,"ID", mEvent.AgentId);
      stringBuilder.AppendInfoLine(1,"Final position", mEvent.AgentFinalPosition);
      mEvent.ActionScope.AppendTo(stringBuilder, 1);

      // Passing no value gives a heading line without a colon, and the path details below it are
      // indented to level 2.
      stringBuilder.AppendInfoLine(1,"Evaluated path");
      stringBuilder.AppendInfoLine(2,"Was ambushed", mEvent.EvaluatedPath.WasAmbushed);
      // Each step of the evaluated path adds one "Position" line, in path order; an empty path
      // leaves only the heading and the ambush flag.
      foreach (var position in mEvent.EvaluatedPath)
        stringBuilder.AppendInfoLine(2, "Position", position.Position);
    }

   private readonly AgentMovementVisualizationEvent mEvent;
  }
}
