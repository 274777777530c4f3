/*
 * Builds the trace text for a skill activation event, passing "Applied skill" to the base builder
 * as the title. It writes the attacker id, the defender id and the success flag at level 1, and
 * then the event's presentation data, which writes its own heading at level 1 and its fields one
 * level deeper.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using System.Text;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing {
  public class ActivitySystemFeedbackTraceMessageBuilder : AVisualizationEventTraceMessageBuilder {
    public ActivitySystemFeedbackTraceMessageBuilder(ActivateSkillVisualizationEvent @event) 
      : base("Applied skill") {
      mEvent = @event;
    }

    protected override void AppendInfoTo(StringBuilder stringBuilder) {
      stringBuilder.AppendInfoLine(1, "Agent ID", mEvent.AttackerId);
      stringBuilder.AppendInfoLine(1, "Target agent position", mEvent.DefenderId);
      stringBuilder.AppendInfoLine(1, "Skill was successful", mEvent.SkillWasSuccessful);
      mEvent.PresentationData.AppendTo(stringBuilder,1);
    }

    private readonly ActivateSkillVisualizationEvent mEvent;
  }
}
