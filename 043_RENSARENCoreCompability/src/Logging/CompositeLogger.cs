/*
 * Forwards every log call to each registered logger through Apply, passing the same message.
 * IsEnabled reads true when any registered logger is enabled, and setting it passes the value to
 * each of them.
 */
using Dalvevio.Core.Compatibility.Functional;
using Compatibility = Dalvevio.Core.Compatibility;
using RENSAREN.Core.Compability.Interfaces.Logging;
using System.Linq;
using System.Collections.Generic;

namespace RENSAREN.Core.Compability.Logging
{
  public class CompositeLogger : ILogger
  {
    public List<ILogger> RegisteredLoggers { get; private set; }

    public CompositeLogger(params ILogger[] loggers)
    {
      // The params array is copied into a new list, so later changes to RegisteredLoggers leave
      // the caller's array alone. With no arguments the list is empty.
      RegisteredLoggers = new List<ILogger>(loggers);
    }

    public void Error(LogMessage message)
    {
      RegisteredLoggers.Apply(l => l.Error(message));
    }

    public void Warning(LogMessage message)
    {
      RegisteredLoggers.Apply(l => l.Warning(message));
    }

    public void Info(LogMessage message)
    {
      RegisteredLoggers.Apply(l => l.Info(message));
    }

    public void Debug(LogMessage message)
    {
      RegisteredLoggers.Apply(l => l.Debug(message));
    }

    public void Fatal(LogMessage message)
    {
      RegisteredLoggers.Apply(l => l.Fatal(message));
    }

    public bool IsEnabled
    {
      get
      {
        // With an empty list, Any yields false.
        return RegisteredLoggers.Any(l => l.IsEnabled);
      }
      set
      {
        RegisteredLoggers.Apply(l => l.IsEnabled = value);
      }
    }
  }
}
