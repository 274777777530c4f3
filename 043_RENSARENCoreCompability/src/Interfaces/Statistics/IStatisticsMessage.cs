/*
 * A settable event name plus a string-keyed dictionary of parameter objects.
 */
using System.Collections.Generic;

namespace RENSAREN.Core.Compability.Interfaces.Statistics {
    public interface IStatisticsMessage {
        string EventName { get; set; }
        Dictionary<string, object> EventParameters { get; set; }
    }
}
