using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Statistics;

namespace RENSAREN.Core.Compability.Statistics {
    /// <summary>
    /// A statistics event as it is handed to an <see cref="IStatisticsLogger"/>: the event's name and
    /// its parameters by name.
    /// </summary>
    public class StatisticsMessage : IStatisticsMessage {
        public string EventName { get; set; }
        public Dictionary<string, object> EventParameters { get; set; }
    }
}
