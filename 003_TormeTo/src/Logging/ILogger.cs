/*
 * Logger with one method per severity, plus a debug-enabled check.
 */
namespace TormeTo.Logging
{
	public interface ILogger
	{
		bool IsDebugEnabled {
			get;
		}
		void Info(string p);
		void Debug(string p);
		void Warn(string p);
		void Fatal(string p);
		void Error(string p);
	}
}
