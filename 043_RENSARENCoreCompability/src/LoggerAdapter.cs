using RENSAREN.Core.Compability.Interfaces.Logging;

namespace RENSAREN.Core.Compability
{
  /// <summary>
  /// Lets the services of the Dalvevio libraries log through a logger of this library: each call's
  /// format and parameters become one LogMessage without a log context.
  /// </summary>
  public class LoggerAdapter : Dalvevio.Core.Compatibility.Diagnostic.ILogger
  {
    private readonly ILogger mLogger;

    public LoggerAdapter(ILogger logger)
    {
      mLogger = logger;
    }

    /// <summary>
    /// Reads and sets the wrapped logger's state, so both are switched together.
    /// </summary>
    public bool IsEnabled
    {
      get { return mLogger.IsEnabled; }
      set { mLogger.IsEnabled = value; }
    }

    public void Error(string format, params object[] parameters)
    {
      mLogger.Error(new LogMessage(null, format, parameters));
    }

    public void Warning(string format, params object[] parameters)
    {
      mLogger.Warning(new LogMessage(null, format, parameters));
    }

    public void Info(string format, params object[] parameters)
    {
      mLogger.Info(new LogMessage(null, format, parameters));
    }

    public void Debug(string format, params object[] parameters)
    {
      mLogger.Debug(new LogMessage(null, format, parameters));
    }

    public void Fatal(string format, params object[] parameters)
    {
      mLogger.Fatal(new LogMessage(null, format, parameters));
    }
  }
}
