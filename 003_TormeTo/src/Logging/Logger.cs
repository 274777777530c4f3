using System;

namespace TormeTo.Logging
{
	/// <summary>
	/// Forwards the library's log lines to the one extern logger the application registers. Without
	/// one, lines are dropped. Designed-code levels are numbered as LogLevel: 1 debug, 2 info.
	/// </summary>
	public static class Logger
	{
		/// <summary>
		/// Severity of a designed log line, numbered as LogLevel.
		/// </summary>
		public enum Severity
		{
			TRACE = LogLevel.LEVEL_TRACE,
			DEBUG = LogLevel.LEVEL_DEBUG,
			INFO = LogLevel.LEVEL_INFO,
			NOTICE = LogLevel.LEVEL_NOTICE,
			WARN = LogLevel.LEVEL_WARNING,
			ERROR = LogLevel.LEVEL_ERROR,
			FATAL = LogLevel.LEVEL_FATAL
		}

		private static IExternLogger mExternLogger;

		public static bool HasExternLogger {
			get { return mExternLogger != null; }
		}

		/// <summary>
		/// Replaces the sink for every logger of the library; null turns forwarding off.
		/// </summary>
		public static void SetExternLogger(IExternLogger logger)
		{
			mExternLogger = logger;
		}

		public static void Log(LogLevel level, string txt, string namespaceName)
		{
			IExternLogger logger = mExternLogger;
			if (logger != null)
				logger.LogEvent(level, txt, namespaceName);
		}

		public static void LogDesigned(int level, string txt, string namespaceName)
		{
			Log((LogLevel)level, txt, namespaceName);
		}

		public static void LogDesigned(Severity level, string txt, string namespaceName)
		{
			Log((LogLevel)level, txt, namespaceName);
		}

		public static void LogDesigned(APLogLevel level, string txt, string namespaceName)
		{
			Log((LogLevel)level, txt, namespaceName);
		}
	}
}
