/*
 * Collects formatted lines and, when disposed, writes them to the default logger as one info
 * message, so a using block logs its lines together.
 */
using System;
using System.Text;

namespace RENSAREN.Core.Compatibility.Logging
{
  /// <summary>
  /// ALWAYS LOGS INFO Loglevel
  /// </summary>
  public class LogBuilder : IDisposable
  {
    private readonly StringBuilder mText = new StringBuilder();

    public void Dispose()
    {
      Logger.Default.Info("{0}", new object[1] { this.mText });
    }

    public void Log(string format, params object[] parameters)
    {
      // Each line is formatted immediately, so a bad format string throws here rather than at
      // dispose.
      this.mText.AppendLine(string.Format(format, parameters));
    }
  }
}
