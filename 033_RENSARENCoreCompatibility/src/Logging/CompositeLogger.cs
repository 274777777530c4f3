/*
 * Forwards each log call to every registered logger, so one message can reach several sinks. The
 * constructor stores the given array and sets the composite's own level to All.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;

namespace RENSAREN.Core.Compatibility.Logging
{
  public class CompositeLogger : ALogger
  {
    private readonly ILogger[] mRegisteredLoggers;

    /// <summary>
    /// Declared without override, so this property hides the base flag. The base string overloads
    /// keep reading the base flag, which stays true, while this property reports whether any inner
    /// logger is enabled and its setter passes the value to every one of them through Apply.
    /// </summary>
    public bool IsEnabled
    {
      get
      {
        return this.mRegisteredLoggers.Any<ILogger>(l => l.IsEnabled);
      }
      set
      {
        this.mRegisteredLoggers.Apply<ILogger>(l => l.IsEnabled = value);
      }
    }

    public CompositeLogger(params ILogger[] loggers)
    {
      this.mRegisteredLoggers = loggers;
      this.LogLevel = Loglevel.All;
    }

    /// <summary>
    /// Error hands on the LogMessage itself, so inner loggers keep its context object and
    /// parameters. The other levels below cast it to a string first.
    /// </summary>
    public override void Error(LogMessage message)
    {
      foreach (ILogger mRegisteredLogger in this.mRegisteredLoggers)
        mRegisteredLogger.Error(message);
    }

    public override void Warning(LogMessage message)
    {
      // The cast formats the message through LogMessage.ToString, including any bracketed context,
      // and inner loggers receive only that text.
      foreach (ILogger mRegisteredLogger in this.mRegisteredLoggers)
        mRegisteredLogger.Warning((string) message);
    }

    public override void Info(LogMessage message)
    {
      foreach (ILogger mRegisteredLogger in this.mRegisteredLoggers)
        mRegisteredLogger.Info((string) message);
    }

    public override void Debug(LogMessage message)
    {
      foreach (ILogger mRegisteredLogger in this.mRegisteredLoggers)
        mRegisteredLogger.Debug((string) message);
    }

    public override void Fatal(LogMessage message)
    {
      foreach (ILogger mRegisteredLogger in this.mRegisteredLoggers)
        mRegisteredLogger.Fatal((string) message);
    }
  }
}
