/*
 * Builds the trace text for a spawn event, titled "Spawning agent": the agent, player and team
 * ids, the world position and the core data block. It then writes two headings at level 1, one for
 * the skill loadout and one for the aether shell data, and each item below them writes its own
 * block starting at level 2.
 */
using System.Text;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing {
  public class CoreSpawnVisualizationEventTraceMessageBuilder :AVisualizationEventTraceMessageBuilder {
    public CoreSpawnVisualizationEventTraceMessageBuilder(CoreSpawnVisualizationEvent @event) 
      : base("Spawning agent") { 
      mEvent = @event;
    }

    protected override void AppendInfoTo(StringBuilder stringBuilder) {
      stringBuilder.AppendInfoLine(1, "ID", mEvent.AgentId);
      stringBuilder.AppendInfoLine(1, "Player ID", mEvent.PlayerId);
      stringBuilder.AppendInfoLine(1, "Team ID", mEvent.TeamID);
      stringBuilder.AppendInfoLine(1, "World position", mEvent.WorldPosition);
      mEvent.CoreData.AppendTo(stringBuilder, 1);

      stringBuilder.AppendInfoLine(1, "Skill loadout");
      foreach (var skill in mEvent.SkillLoadout)
        skill.AppendTo(stringBuilder, 2);


      // The heading is written even when the collection is empty, so an empty shell list shows
      // only this line.
      stringBuilder.AppendInfoLine(1, "Aether Shells data");
      foreach (var shellData in mEvent.AetherShellData)
        shellData.AppendTo(stringBuilder, 2);
    }

    private readonly CoreSpawnVisualizationEvent mEvent;
  }
}
