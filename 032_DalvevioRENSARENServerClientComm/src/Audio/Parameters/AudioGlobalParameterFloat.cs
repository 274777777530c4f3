namespace Dalvevio.Audio.Parameters {
    /// <summary>
    /// A global numeric parameter (volumes, music intensity, time of day).
    /// </summary>
    public class AudioGlobalParameterFloat {
        public AudioGlobalParameterFloat(string name) {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString() {
            return Name;
        }
    }
}
