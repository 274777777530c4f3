/*
 * One search criterion: a parameter name with the values acceptable for it.
 */
namespace Dalvevio.Matchmaking.Client {
    public class ParameterGroup {
        public string ParameterName { get; set; }
        public string[] ParameterValues { get; set; }
    }
}
