/*
 * Traces agent deselection events under the title "Deselecting agent" and adds no detail lines of
 * its own.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using System.Text;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing {
  public class AgentDeselectionVisualizationEventTraceMessageBuilder : AVisualizationEventTraceMessageBuilder {
    public AgentDeselectionVisualizationEventTraceMessageBuilder(AgentDeselectionVisualizationEvent @event) 
      : base("Deselecting agent") { 
      mEvent = @event;
    }

    /// <summary>
    /// The empty body means the message holds only what the base builder writes for the title.
    /// </summary>
    protected override void AppendInfoTo(StringBuilder stringBuilder) {
    }

    private readonly AgentDeselectionVisualizationEvent mEvent;
  }
}
