/*
 * Captures log calls in memory as formatted strings for inspection in tests. Each level method
 * formats the message, prefixes its level tag and enqueues it, so Messages holds entries in call
 * order, oldest first.
 */
using System.Collections.Generic;
using bDebug = Dalvevio.Core.Compatibility.Diagnostic;

namespace Dalvevio.Testing {
	public class MemoryLogger : bDebug.ILogger {
		public MemoryLogger() {
			Messages = new Queue<string>();
		}

		public Queue<string> Messages { get; private set; }
		/// <summary>
		/// Stored only; every call is recorded whatever its value.
		/// </summary>
		public bool IsEnabled { get; set; }
		public void Error(string format, params object[] parameters) {
			// For example Error("x={0}", 5) enqueues "[Error] x=5".
			Messages.Enqueue(string.Format("[Error] {0}", string.Format(format, parameters)));
		}

		public void Warning(string format, params object[] parameters) {
			Messages.Enqueue(string.Format("[Warning] {0}", string.Format(format, parameters)));
		}

		public void Info(string format, params object[] parameters) {
			Messages.Enqueue(string.Format("[Info] {0}", string.Format(format, parameters)));
		}
		public void Debug(string format, params object[] parameters) {
			Messages.Enqueue(string.Format("[Debug] {0}", string.Format(format, parameters)));
		}

		public void Fatal(string format, params object[] parameters) {
			Messages.Enqueue(string.Format("[Fatal] {0}", string.Format(format, parameters)));
		}
	}
}
