/*
 * Fluent builder collecting search criteria, one ParameterGroup per AddParameter call.
 */
using System.Collections.Generic;

namespace Dalvevio.Matchmaking.Client {
    public class SearchInputBuilder {
        readonly List<ParameterGroup> mParameterGroups = new List<ParameterGroup>();
        public SearchInputBuilder AddParameter(string parameterName, params string[] values) {
            mParameterGroups.Add(new ParameterGroup {
                ParameterName = parameterName,
                ParameterValues = values
            });
            return this;
        }
        public IEnumerable<ParameterGroup> Build() {
            // Returns the builder's own list, so later AddParameter calls also appear in results
            // already returned.
            return mParameterGroups;
        }
    }
}
