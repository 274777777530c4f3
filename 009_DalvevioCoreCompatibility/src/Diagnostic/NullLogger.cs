/*
 * Discards every log call; IsEnabled always reads false and ignores writes, so it fills any
 * ILogger slot where no output is wanted.
 */
using Dalvevio.Core.Compatibility.Diagnostic;

namespace Dalvevio.Core.Compatibility.Diagnostic {
	public class NullLogger : ILogger {
		public bool IsEnabled {
			get { return false; }
			set {}
		}

		public void Error(string format, params object[] parameters) {
		}

		public void Warning(string format, params object[] parameters) {
		}

		public void Info(string format, params object[] parameters) {
		}

		public void Debug(string format, params object[] parameters) {
		}

		public void Fatal(string format, params object[] parameters) {
		}
	}
}
