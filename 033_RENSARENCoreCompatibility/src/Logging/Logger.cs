/*
 * Global loggers: Default writes to the console, and Debug discards everything until it is
 * replaced.
 */
namespace RENSAREN.Core.Compatibility.Logging
{
  public static class Logger
  {
    public static ILogger Default { get; set; } = new DefaultLogger();

    public static ILogger Debug = new NullLogger();
  }
}
