using System;
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing {
  /// <summary>
  ///   Provides utilities for tracing <see cref="IVisualizationEvent" />s.
  /// </summary>
  public static class VisualizationEventTracer {
    /// <summary>
    ///   Sets the logger instance used for logging all gameworld messages (default is <see cref="DefaultLogger" />).
    /// </summary>
    public static ILogger LoggerInstance {
      // Null is rejected so that every later trace can call the logger without a check; there is
      // no getter, so the instance can only be replaced.
      set {
        if (value == null) {
          throw new ArgumentNullException();
        }

        sLoggerInstance = value;
      }
    }

    /// <summary>
    ///   Traces the given <paramref name="slotAssignmentInfo" />.
    /// </summary>
    public static void Trace(SlotAssignmentInfo slotAssignmentInfo) {
      Trace(new StartGameworldEventTraceMessageBuilder(slotAssignmentInfo));
    }

    /// <summary>
    ///   Traces the give <paramref name="characterSpawnCandidates" />.
    /// </summary>
    public static void Trace(CharacterSpawnCandidates characterSpawnCandidates) {
      Trace(new CharacterSpawnInfosEventTraceMessageBuilder(characterSpawnCandidates));
    }

    /// <summary>
    ///   Traces the given <paramref name="event" />.
    /// </summary>
    public static void Trace(CoreSpawnVisualizationEvent @event) {
      Trace(new CoreSpawnVisualizationEventTraceMessageBuilder(@event));
    }

    /// <summary>
    ///   Traces the given <paramref name="event" />.
    /// </summary>
    public static void Trace(CharacterSpawnVisualizationEvent @event) {
      Trace(new CharacterSpawnVisualizationEventTraceMessageBuilder(@event));
    }

    /// <summary>
    ///   Traces the given <paramref name="event" />.
    /// </summary>
    public static void Trace(AgentMovementVisualizationEvent @event) {
      Trace(new AgentMovementVisualizationEventTraceMessageBuilder(@event));
    }

    /// <summary>
    ///   Traces the given <paramref name="event" />.
    /// </summary>
    public static void Trace(AgentSelectionVisualizationEvent @event) {
      Trace(new AgentSelectionVisualizationEventTraceMessageBuilder(@event));
    }

    /// <summary>
    ///   Traces the given <paramref name="event" />.
    /// </summary>
    public static void Trace(AgentDeselectionVisualizationEvent @event) {
      Trace(new AgentDeselectionVisualizationEventTraceMessageBuilder(@event));
    }

    /// <summary>
    ///   Traces the given <paramref name="event" />.
    /// </summary>
    public static void Trace(ActivateSkillVisualizationEvent @event) {
      Trace(new ActivitySystemFeedbackTraceMessageBuilder(@event));
    }

    /// <summary>
    ///   Traces the given <paramref name="feedback" />.
    /// </summary>
    public static void Trace(EndMissionVisualizationEvent feedback) {
      Trace(new EndMissionVisualizationEventTraceMessageBuilder(feedback));
    }

    /// <summary>
    /// Every public overload funnels through here, so each event type only needs its own message
    /// builder and the logging path stays in one place.
    /// </summary>
    private static void Trace(AVisualizationEventTraceMessageBuilder messageBuilder) {
      Log(messageBuilder.ToLogMessage());
    }

    /// <summary>
    /// This is the one trace that bypasses the builders and formats its message inline.
    /// </summary>
    public static void TraceTileTypeChange(IntVector2D position, int statusEffectId) {
      Log(LogMessage.Create("Change status effect of cell {0} to {1}", position, statusEffectId));
    }

    /// <summary>
    /// All traces are logged at debug level, so they only appear when the logger lets debug
    /// messages through.
    /// </summary>
    private static void Log(LogMessage message) {
      sLoggerInstance.Debug(message);
    }

    /// <summary>
    /// This is the default until LoggerInstance is set; a replacement affects all later traces
    /// process-wide, because the field is static.
    /// </summary>
    private static ILogger sLoggerInstance = new DefaultLogger();
  }
}
