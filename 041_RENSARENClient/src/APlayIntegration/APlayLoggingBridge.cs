namespace RENSAREN.Client.APlayIntegration {
  using System;
  using System.Collections.Generic;
  using UnityEngine;
  using TormeTo.Logging;

  using RENSAREN.Core.Compability.Interfaces.Logging;
  using RENSAREN.Core.Compability.Logging;
  using Logger = RENSAREN.Core.Compability.Logging.Logger;

  /// <summary>
  /// Collects log calls from any thread and replays them on the Unity main thread in Update, since
  /// the game logger is only called from there.
  /// </summary>
  public class APlayLoggingBridge : MonoBehaviour, IExternLogger {
    private readonly List<KeyValuePair<Action<LogMessage>, LogMessage>> mMessages = new List<KeyValuePair<Action<LogMessage>, LogMessage>>();

    /// <summary>
    /// Runs once per frame; messages are replayed in arrival order and the queue is emptied so none
    /// is logged twice.
    /// </summary>
    public void Update()
    {
      // Held while replaying, so a LogEvent from another thread waits until this frame's batch is
      // flushed.
      lock (mMessages)
      {
        foreach (var messageKeyPair in mMessages)
          messageKeyPair.Key(messageKeyPair.Value);

        mMessages.Clear();
      }
    }

    /// <summary>
    /// Maps each framework level to a game log level; APERROR goes to Info, not Error. A level not
    /// listed is dropped without a trace.
    /// </summary>
    public void LogEvent(LogLevel level, string txt, string namespaceName)
    {
      switch (level)
      {
        case LogLevel.APERROR:
          AddMessage(Logger.Info, LogMessage.Create("{0}: {1}", level, txt));
          break;

        case LogLevel.APEVENT:
          AddMessage(Logger.Debug, LogMessage.Create("{0}: {1}", level, txt));
          break;

        case LogLevel.APINFO:
          AddMessage(Logger.Info, LogMessage.Create("{0}: {1}", level, txt));
          break;

        case LogLevel.APLogLevelConst:
          AddMessage(Logger.Info, LogMessage.Create("{0}: {1}", level, txt));
          break;

        case LogLevel.APWARNING:
          AddMessage(Logger.Warning, LogMessage.Create("{0}: {1}", level, txt));
          break;

        case LogLevel.APCONNECTIONERROR:
          AddMessage(Logger.Error, LogMessage.Create("{0}: {1}", level, txt));
          break;

        case LogLevel.APREQUESTSERVERERROR:
          AddMessage(Logger.Error, LogMessage.Create("{0}: {1}", level, txt));
          break;
      }
    }

    /// <summary>
    /// Pairs the target log function with its message so the level choice made here is kept until
    /// the replay.
    /// </summary>
    private void AddMessage(Action<LogMessage> logFunction, LogMessage message)
    {
      lock (mMessages)
      {
          mMessages.Add(new KeyValuePair<Action<LogMessage>, LogMessage>(logFunction, message));
      }
    }
  }
}
