/*
 * Writes each log message as one console line, colored by severity: red for errors, yellow for
 * warnings, white for info, gray for debug and dark red for fatal. Every level except Fatal is
 * dropped while IsEnabled is false.
 */
using System;
using RENSAREN.Core.Compatibility.Utilities;

namespace RENSAREN.Core.Compatibility.Logging
{
  public class DefaultLogger : ALogger
  {
    public DefaultLogger()
    {
      this.IsEnabled = true;
    }

    public override void Error(LogMessage message)
    {
      if (!this.IsEnabled)
        return;
      ConsoleUtilities.WriteLineColored(ConsoleColor.Red, message.ToString());
    }

    public override void Warning(LogMessage message)
    {
      if (!this.IsEnabled)
        return;
      ConsoleUtilities.WriteLineColored(ConsoleColor.Yellow, message.ToString());
    }

    public override void Info(LogMessage message)
    {
      if (!this.IsEnabled)
        return;
      ConsoleUtilities.WriteLineColored(ConsoleColor.White, message.ToString());
    }

    public override void Debug(LogMessage message)
    {
      if (!this.IsEnabled)
        return;
      ConsoleUtilities.WriteLineColored(ConsoleColor.Gray, message.ToString());
    }

    /// <summary>
    /// There is no IsEnabled check here, so a LogMessage passed in directly still prints while the
    /// logger is disabled; the base string overload checks the flag before it gets here.
    /// </summary>
    public override void Fatal(LogMessage message)
    {
      ConsoleUtilities.WriteLineColored(ConsoleColor.DarkRed, message.ToString());
    }
  }
}
