using System;
using Dalvevio.Core.Compatibility.Threading;
using RENSAREN.Core.Compability.Interfaces.Logging;

namespace RENSAREN.Core.Compability
{
  /// <summary>
  /// Lets the services of the Dalvevio libraries log through a logger of this library from any
  /// thread: each call is formatted at once, prefixed by PrefixFormat, and written on the thread of
  /// the given synchronization context when that context runs its posted actions.
  /// </summary>
  public class SynchronizingLoggerAdapter : Dalvevio.Core.Compatibility.Diagnostic.ILogger
  {
    private readonly ILogger mLogger;
    private readonly ISynchronizationContext mSynchronizationContext;

    public SynchronizingLoggerAdapter(ILogger logger, ISynchronizationContext synchronizationContext)
    {
      mLogger = logger;
      mSynchronizationContext = synchronizationContext;
    }

    /// <summary>
    /// Format with one placeholder, {0}, for the formatted message; null leaves the message as it is.
    /// </summary>
    public string PrefixFormat { get; set; }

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
      Post(mLogger.Error, format, parameters);
    }

    public void Warning(string format, params object[] parameters)
    {
      Post(mLogger.Warning, format, parameters);
    }

    public void Info(string format, params object[] parameters)
    {
      Post(mLogger.Info, format, parameters);
    }

    public void Debug(string format, params object[] parameters)
    {
      Post(mLogger.Debug, format, parameters);
    }

    public void Fatal(string format, params object[] parameters)
    {
      Post(mLogger.Fatal, format, parameters);
    }

    /// <summary>
    /// The message is formatted on the calling thread, so parameters changed later by that thread
    /// do not change the line written.
    /// </summary>
    private void Post(Action<LogMessage> write, string format, object[] parameters)
    {
      string message = parameters != null && parameters.Length > 0 ? string.Format(format, parameters) : format;
      if (!string.IsNullOrEmpty(PrefixFormat))
      {
        message = string.Format(PrefixFormat, message);
      }
      mSynchronizationContext.Post(() => write(new LogMessage(null, "{0}", message)));
    }
  }
}
