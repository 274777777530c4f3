/*
 * Logger that discards every message; Logger uses it as the default debug logger. The base class's
 * string overloads still run their checks before reaching these empty methods.
 */
namespace RENSAREN.Core.Compatibility.Logging
{
  public class NullLogger : ALogger
  {
    public override void Error(LogMessage message)
    {
    }

    public override void Warning(LogMessage message)
    {
    }

    public override void Info(LogMessage message)
    {
    }

    public override void Debug(LogMessage message)
    {
    }

    public override void Fatal(LogMessage message)
    {
    }
  }
}
