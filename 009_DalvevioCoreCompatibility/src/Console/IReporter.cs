namespace Dalvevio.Core.Compatibility.Console {
	/// <summary>
	/// Receives the progress and the figures of a long console run, for example for a build server.
	/// </summary>
	public interface IReporter {
		void ReportProgress(string format, params object[] parameters);
		void ReportStatistic(string name, object value);
	}
}
