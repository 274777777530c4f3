/*
 * Seven severities in ascending order, from LEVEL_TRACE at 0 to LEVEL_FATAL at 6.
 */
namespace TormeTo.Logging
{
	public enum LogLevel
	{
		LEVEL_TRACE,
		LEVEL_DEBUG,
		LEVEL_INFO,
		LEVEL_NOTICE,
		LEVEL_WARNING,
		LEVEL_ERROR,
		LEVEL_FATAL
	}
}
