/*
 * Immutable log entry made of a composite format string, its arguments and an optional context
 * object, formatted only when it is turned into text. Loggers receive it and call ToString, which
 * falls back to the raw message when formatting fails and appends the context in brackets. Factory
 * methods and the two conversion operators cover the common ways of building one.
 */
using System;

namespace RENSAREN.Core.Compatibility.Logging
{
  public struct LogMessage
  {
    /// <summary>
    /// Shared empty array, so Create(message) allocates no new parameter array.
    /// </summary>
    private static readonly object[] sEmptyParameters = new object[0];
    private readonly object mLogContext;
    private readonly string mMessage;
    private readonly object[] mParameters;

    public object LogContext
    {
      get
      {
        return this.mLogContext;
      }
    }

    public string Message
    {
      get
      {
        return this.mMessage;
      }
    }

    public object[] Parameters
    {
      get
      {
        return this.mParameters;
      }
    }

    public LogMessage(object logContext, string message, params object[] parameters)
    {
      this.mLogContext = logContext;
      this.mMessage = message;
      this.mParameters = parameters;
    }

    /// <summary>
    /// The explicit conversion wraps a plain string with no context and no parameters.
    /// </summary>
    public static explicit operator LogMessage(string message)
    {
      return new LogMessage(null, message);
    }

    /// <summary>
    /// Message and exception are arguments to a fixed format, so braces inside either are never
    /// parsed as placeholders.
    /// </summary>
    public static LogMessage CreateFromException(object logContext, string message, Exception exception)
    {
      return new LogMessage(logContext, "{0}\n{1}", new object[2] { message, exception });
    }

    /// <summary>
    /// The exception alone, rendered through its ToString with type, message and stack trace.
    /// </summary>
    public static LogMessage CreateFromException(Exception exception)
    {
      return new LogMessage(null, "{0}", new object[1] { exception });
    }

    public static LogMessage Create(string message, params object[] parameters)
    {
      return new LogMessage(null, message, parameters);
    }

    public static LogMessage Create(string message)
    {
      return new LogMessage(null, message, LogMessage.sEmptyParameters);
    }

    /// <summary>
    /// The implicit conversion lets a LogMessage be passed where a string is expected, and it
    /// formats anew on each conversion.
    /// </summary>
    public static implicit operator string(LogMessage message)
    {
      return message.ToString();
    }

    public override string ToString()
    {
      string text;
      try
      {
        text = string.Format(this.mMessage, this.mParameters);
      }
      catch (FormatException ex)
      {
        // On a FormatException the message is returned unformatted with every brace doubled, so
        // "{x" comes out as "{{x".
        text = this.mMessage.Replace("{", "{{").Replace("}", "}}");
      }
      // With a context, for example the text "Moved" and the context 5, the result is "Moved [5]".
      if (this.mLogContext == null)
        return text;
      return string.Format("{0} [{1}]", text, this.mLogContext);
    }
  }
}
