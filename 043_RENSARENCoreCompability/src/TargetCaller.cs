/*
 * Wraps a target object and runs caller-supplied actions or functions against it. Every exception
 * is caught, logged through Logger with the optional log context, and never rethrown. An
 * InvalidTargetAgentException is logged as a warning that uses its own message. Any other
 * exception is logged as an error that names the event. The function overload returns a
 * caller-chosen default value when a call fails.
 */
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Logging;
using InvalidTargetAgentException = RENSAREN.Core.Compatibility.InvalidTargetAgentException;
using System;

namespace RENSAREN.Core.Compability
{
  public class TargetCaller<T> where T : class
  {
    private readonly Object mLogContext;

    private T mTarget;

    /// <summary>
    /// Unlike the Target setter, the constructor accepts a null target. An action then receives
    /// null.
    /// </summary>
    public TargetCaller(T target, Object logContext = null)
    {
      this.mTarget = target;
      this.mLogContext = logContext;
    }

    public T Target
    {
      get
      {
        return this.mTarget;
      }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        this.mTarget = value;
      }
    }

    public void CallTarget(string eventName, Action<T> action)
    {
      try
      {
        action(this.mTarget);
      }
      catch (InvalidTargetAgentException exception)
      {
        // The first catch clause matches the more specific exception first. Any other exception
        // falls through to the general handler below.
        Logger.Warning(LogMessage.CreateFromException(this.mLogContext, exception.Message, exception));
      }
      catch (Exception exception)
      {
        string message = string.Format("An unhandled exception occurred on event '{0}'.", eventName);
        LogMessage logMessage = LogMessage.CreateFromException(this.mLogContext, message, exception);
        Logger.Error(logMessage);
      }
    }

    /// <summary>
    /// If func throws, the result is defaultValue, which is default(TReturnValue) unless the caller
    /// supplies one. For a reference type, that means null.
    /// </summary>
    public TReturnValue CallTarget<TReturnValue>(string eventName, Func<T, TReturnValue> func, TReturnValue defaultValue = default(TReturnValue))
    {
      try
      {
        return func(this.mTarget);
      }
      catch (InvalidTargetAgentException exception)
      {
        Logger.Warning(LogMessage.CreateFromException(this.mLogContext, exception.Message, exception));
        return defaultValue;
      }
      catch (Exception exception)
      {
        string message = string.Format("An unhandled exception occurred on event '{0}'.", eventName);
        LogMessage logMessage = LogMessage.CreateFromException(this.mLogContext, message, exception);
        Logger.Error(logMessage);
        return defaultValue;
      }
    }
  }
}
