using System.Collections.Generic;

namespace Dalvevio.Audio.Parameters {
    /// <summary>
    /// Game object switches to set together: parameter name to value name. Setting a parameter
    /// that is already in the list replaces its value; the order of first setting is kept.
    /// </summary>
    public class AudioParameterList {
        public Dictionary<string, string> Values = new Dictionary<string, string>();

        public AudioParameterList() {
        }

        /// <summary>
        /// Copies the values of the template, so later changes to either list do not reach the other.
        /// </summary>
        public AudioParameterList(AudioParameterList template) {
            Values = new Dictionary<string, string>(template.Values);
        }

        public void Add(string parameterName, string value) {
            Values[parameterName] = value;
        }

        public void Add<T>(AudioGameobjectParameter<T> parameter, T value) {
            Add(parameter.Name, value.ToString());
        }
    }
}
