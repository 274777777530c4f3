/*
 * Writes progress messages and build statistics to standard output as TeamCity service messages,
 * or writes nothing while DoOutputTeamcityMessages is false; the parameterless constructor turns
 * output on.
 */
namespace Dalvevio.Core.Compatibility.Console {
	public class TeamCityReporter : IReporter {
		public TeamCityReporter() : this(true) {
		}
		public TeamCityReporter(bool doOutputTeamCityMessages) {
			DoOutputTeamcityMessages = doOutputTeamCityMessages;
		}

		public bool DoOutputTeamcityMessages { get; set; }
		public void ReportProgress(string format, params object[] parameters) {
			if (!DoOutputTeamcityMessages)
				return;
			System.Console.WriteLine("##teamcity[progressMessage '{0}']", string.Format(format, parameters));
		}

		public void ReportStatistic(string name, object value) {
			if (!DoOutputTeamcityMessages)
				return;
			// value is formatted with its ToString under the current culture.
			System.Console.WriteLine("##teamcity[buildStatisticValue key='{0}' value='{1}']", name, value);
		}
	}
}
