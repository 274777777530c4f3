/*
 * Forwards each log call to every logger registered with Add, unless this logger's own IsEnabled
 * flag, true after construction, is off. Registered loggers cannot be removed, and each one still
 * applies its own IsEnabled setting.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Core.Compatibility.Diagnostic {
	public class MultiplexingLogger : ILogger {
		private readonly List<ILogger> mLoggers = new List<ILogger>();

		public MultiplexingLogger() {
			IsEnabled = true;
		}

		public bool IsEnabled { get; set; }
		public void Error(string format, params object[] parameters) {
			if (!IsEnabled)
				return;
			// format and parameters are passed on unformatted, so each child logger formats the
			// message itself.
			mLoggers.Apply(l => l.Error(format, parameters));
		}

		public void Warning(string format, params object[] parameters) {
			if (!IsEnabled)
				return;
			mLoggers.Apply(l => l.Warning(format, parameters));
		}

		public void Info(string format, params object[] parameters) {
			if (!IsEnabled)
				return;
			mLoggers.Apply(l => l.Info(format, parameters));

		}

		public void Debug(string format, params object[] parameters) {
			if (!IsEnabled)
				return;
			mLoggers.Apply(l => l.Debug(format, parameters));
		}

		public void Fatal(string format, params object[] parameters) {
			if (!IsEnabled)
				return;
			mLoggers.Apply(l => l.Fatal(format, parameters));
		}

		public void Add(ILogger logger) {
			mLoggers.Add(logger);
		}
	}
}
