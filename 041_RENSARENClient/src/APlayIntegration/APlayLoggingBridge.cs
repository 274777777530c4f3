/*
 * Collects log events from the framework, routes each one to a matching game logger function and
 * replays them on the Unity main thread. LogEvent pairs a logger delegate with a formatted message
 * and queues the pair under a lock. Update, which Unity calls once per frame, runs the queued
 * pairs in arrival order and then empties the queue.
 */
namespace RENSAREN.Client.APlayIntegration {
  using System;
  using System.Collections.Generic;
  using UnityEngine;
  using TormeTo.Logging;

  using RENSAREN.Core.Compability.Interfaces.Logging;
  using RENSAREN.Core.Compability.Logging;
  using Logger = RENSAREN.Core.Compability.Logging.Logger;

  public class APlayLoggingBridge : MonoBehaviour, IExternLogger {
    /// <summary>
    /// Queue of logger-call and message pairs shared between LogEvent callers and Update; every
    /// access to it takes a lock on this list.
    /// </summary>
    private readonly List<KeyValuePair<Action<LogMessage>, LogMessage>> mMessages = new List<KeyValuePair<Action<LogMessage>, LogMessage>>();

    public void Update()
    {
      lock (mMessages)
      {
        foreach (var messageKeyPair in mMessages)
          messageKeyPair.Key(messageKeyPair.Value);

        // Clearing happens inside the same lock, so a message added from another thread during the
        // flush waits for the lock, lands after the clear and runs on the next frame instead of
        // being lost.
        mMessages.Clear();
      }
    }

    /// <summary>
    /// Maps each framework level to a game log level; notice goes to Info. A level not listed
    /// (trace) is dropped without a trace.
    /// </summary>
    public void LogEvent(LogLevel level, string txt, string namespaceName)
    {
      switch (level)
      {
        case LogLevel.LEVEL_DEBUG:
          AddMessage(Logger.Debug, LogMessage.Create("{0}: {1}", level, txt));
          break;

        case LogLevel.LEVEL_INFO:
          AddMessage(Logger.Info, LogMessage.Create("{0}: {1}", level, txt));
          break;

        case LogLevel.LEVEL_NOTICE:
          AddMessage(Logger.Info, LogMessage.Create("{0}: {1}", level, txt));
          break;

        case LogLevel.LEVEL_WARNING:
          AddMessage(Logger.Warning, LogMessage.Create("{0}: {1}", level, txt));
          break;

        case LogLevel.LEVEL_ERROR:
          AddMessage(Logger.Error, LogMessage.Create("{0}: {1}", level, txt));
          break;

        case LogLevel.LEVEL_FATAL:
          AddMessage(Logger.Error, LogMessage.Create("{0}: {1}", level, txt));
          break;
      }
    }

    private void AddMessage(Action<LogMessage> logFunction, LogMessage message)
    {
      lock (mMessages)
      {
          mMessages.Add(new KeyValuePair<Action<LogMessage>, LogMessage>(logFunction, message));
      }
    }
  }
}
