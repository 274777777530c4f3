/*
 * Builds the trace text for an agent selection, titled "Selecting agent": the agent id, the grid
 * position, and the action scope with its four counters nested one level deeper.
 */
using System.Text;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing {
  public class AgentSelectionVisualizationEventTraceMessageBuilder : AVisualizationEventTraceMessageBuilder {
    public AgentSelectionVisualizationEventTraceMessageBuilder(AgentSelectionVisualizationEvent @event) 
      : base("Selecting agent") {
      mEvent = @event;
    }

    protected override void AppendInfoTo(StringBuilder stringBuilder) {
      stringBuilder.AppendInfoLine(1, "Agent ID", mEvent.AgentID);
      stringBuilder.AppendInfoLine(1, "Grid position", mEvent.GridPosition);
      mEvent.ActionScope.AppendTo(stringBuilder, 1);
    }

    private readonly AgentSelectionVisualizationEvent mEvent;
  }
}
