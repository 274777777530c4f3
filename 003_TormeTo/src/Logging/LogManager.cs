using System;
using System.Collections.Generic;

namespace TormeTo.Logging
{
	/// <summary>
	/// Hands out one named logger per name. The loggers pass their lines to Logger, tagged with
	/// their name, so they reach the extern logger the application sets there.
	/// </summary>
	public static class LogManager
	{
		private static readonly Dictionary<string, ILogger> mLoggers = new Dictionary<string, ILogger>();

		public static ILogger GetLoggerByType(Type type)
		{
			return GetLogger(type.FullName);
		}

		public static ILogger GetLogger(string name)
		{
			lock (mLoggers)
			{
				ILogger logger;
				if (!mLoggers.TryGetValue(name, out logger))
				{
					logger = new NamedLogger(name);
					mLoggers.Add(name, logger);
				}
				return logger;
			}
		}

		/// <summary>
		/// Debug text is only worth building while an extern logger listens.
		/// </summary>
		private class NamedLogger : ILogger
		{
			private readonly string mName;

			public NamedLogger(string name)
			{
				mName = name;
			}

			public bool IsDebugEnabled {
				get { return Logger.HasExternLogger; }
			}

			public void Info(string p)
			{
				Logger.Log(LogLevel.LEVEL_INFO, p, mName);
			}

			public void Debug(string p)
			{
				Logger.Log(LogLevel.LEVEL_DEBUG, p, mName);
			}

			public void Warn(string p)
			{
				Logger.Log(LogLevel.LEVEL_WARNING, p, mName);
			}

			public void Fatal(string p)
			{
				Logger.Log(LogLevel.LEVEL_FATAL, p, mName);
			}

			public void Error(string p)
			{
				Logger.Log(LogLevel.LEVEL_ERROR, p, mName);
			}
		}
	}
}
