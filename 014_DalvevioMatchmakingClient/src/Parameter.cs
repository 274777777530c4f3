/*
 * Name and value of one match parameter reported by the service.
 */
namespace Dalvevio.Matchmaking.Client {
    public class Parameter {
        public string ParameterName { get; set; }
        public string Value { get; set; }
    }
}
