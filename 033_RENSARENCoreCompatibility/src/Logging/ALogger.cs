using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace RENSAREN.Core.Compatibility.Logging
{
  /// <summary>
  /// The string overloads filter on IsEnabled and LogLevel before building a LogMessage. Callers of
  /// the abstract LogMessage overloads skip that filter.
  /// </summary>
  public abstract class ALogger : ILogger
  {
    /// <summary>
    /// Defaults to enabled at Info level, so Debug output is dropped until LogLevel is lowered.
    /// </summary>
    protected ALogger()
    {
      this.IsEnabled = true;
      this.LogLevel = Loglevel.Info;
    }

    /// <summary>
    /// Gets or sets a value indicating whether [enable logging].
    /// </summary>
    /// <value><c>true</c> if [enable logging]; otherwise, <c>false</c>.</value>
    public bool IsEnabled { get; set; }

    public Loglevel LogLevel { get; set; }

    public abstract void Error(LogMessage message);

    /// <summary>
    /// Logs a message with loglevel Warning.
    /// </summary>
    /// <param name="message"></param>
    public abstract void Warning(LogMessage message);

    /// <summary>
    /// Logs a message with loglevel Info.
    /// </summary>
    /// <param name="message"></param>
    public abstract void Info(LogMessage message);

    /// <summary>
    /// Logs a message with loglevel Debug.
    /// </summary>
    /// <param name="message"></param>
    public abstract void Debug(LogMessage message);

    /// <summary>
    /// Logs a message with loglevel Fatal.
    /// </summary>
    /// <param name="message"></param>
    public abstract void Fatal(LogMessage message);

    /// <summary>
    /// Formatstring with "string.Format"
    /// </summary>
    /// <param name="message"></param>
    /// <param name="parameters"></param>
    [StringFormatMethod("message")]
    public void Fatal(string message, params object[] parameters)
    {
      // A message is dropped when LogLevel is set above that message's level. This relies on the
      // Loglevel enum values rising from Debug up to Fatal.
      if (!this.IsEnabled || this.LogLevel > Loglevel.Fatal)
        return;
      this.Fatal(new LogMessage(null, message, parameters));
    }

    /// <summary>
    /// no Formatstring needed!
    /// </summary>
    /// <param name="message"></param>
    [StringFormatMethod("message")]
    public void Fatal(string message)
    {
      if (!this.IsEnabled || this.LogLevel > Loglevel.Fatal)
        return;
      // No parameters are supplied here. Any braces are left as they are because the format
      // fallback in LogMessage catches the failure.
      this.Fatal(new LogMessage(null, message));
    }

    /// <summary>
    /// Formatstring with "string.Format"
    /// </summary>
    /// <param name="message"></param>
    /// <param name="parameters"></param>
    [StringFormatMethod("message")]
    public void Error(string message, params object[] parameters)
    {
      if (!this.IsEnabled || this.LogLevel > Loglevel.Error)
        return;
      this.Error(new LogMessage(null, message, parameters));
    }

    /// <summary>
    /// no Formatstring needed!
    /// </summary>
    /// <param name="message"></param>
    [StringFormatMethod("message")]
    public void Error(string message)
    {
      if (!this.IsEnabled || this.LogLevel > Loglevel.Error)
        return;
      this.Error(new LogMessage(null, message));
    }

    /// <summary>
    /// Formatstring with "string.Format"
    /// </summary>
    /// <param name="message"></param>
    /// <param name="parameters"></param>
    [StringFormatMethod("message")]
    public void Warning(string message, params object[] parameters)
    {
      if (!this.IsEnabled || this.LogLevel > Loglevel.Warning)
        return;
      this.Warning(new LogMessage(null, message, parameters));
    }

    /// <summary>
    /// no Formatstring needed!
    /// </summary>
    /// <param name="message"></param>
    [StringFormatMethod("message")]
    public void Warning(string message)
    {
      if (!this.IsEnabled || this.LogLevel > Loglevel.Warning)
        return;
      this.Warning(new LogMessage(null, message));
    }

    /// <summary>
    /// Formatstring with "string.Format"
    /// </summary>
    /// <param name="message"></param>
    /// <param name="parameters"></param>
    [StringFormatMethod("message")]
    public void Info(string message, params object[] parameters)
    {
      if (!this.IsEnabled || this.LogLevel > Loglevel.Info)
        return;
      this.Info(new LogMessage(null, message, parameters));
    }

    /// <summary>
    /// no Formatstring needed!
    /// </summary>
    /// <param name="message"></param>
    [StringFormatMethod("message")]
    public void Info(string message)
    {
      if (!this.IsEnabled || this.LogLevel > Loglevel.Info)
        return;
      this.Info(new LogMessage(null, message));
    }

    /// <summary>
    /// Formatstring with "string.Format"
    /// </summary>
    /// <param name="message"></param>
    /// <param name="parameters"></param>
    [StringFormatMethod("message")]
    public void Debug(string message, params object[] parameters)
    {
      if (!this.IsEnabled || this.LogLevel > Loglevel.Debug)
        return;
      this.Debug(new LogMessage(null, message, parameters));
    }

    /// <summary>
    /// no Formatstring needed!
    /// </summary>
    /// <param name="message"></param>
    [StringFormatMethod("message")]
    public void Debug(string message)
    {
      if (!this.IsEnabled || this.LogLevel > Loglevel.Debug)
        return;
      this.Debug(new LogMessage(null, message));
    }
  }
}
