namespace TormeTo.Logging
{
	/// <summary>
	/// Level of a line logged by designed objects, numbered as LogLevel.
	/// </summary>
	public enum APLogLevel
	{
		Trace = LogLevel.LEVEL_TRACE,
		Debug = LogLevel.LEVEL_DEBUG,
		Info = LogLevel.LEVEL_INFO,
		Notice = LogLevel.LEVEL_NOTICE,
		Warn = LogLevel.LEVEL_WARNING,
		Error = LogLevel.LEVEL_ERROR,
		Fatal = LogLevel.LEVEL_FATAL
	}
}
