/*
 * Outside sink that takes the level, text and namespace of each log event.
 */
namespace TormeTo.Logging
{
	public interface IExternLogger
	{
		void LogEvent(LogLevel level, string txt, string namespaceName);
	}
}
