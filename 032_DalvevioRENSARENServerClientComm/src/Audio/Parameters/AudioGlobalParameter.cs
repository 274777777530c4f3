namespace Dalvevio.Audio.Parameters {
    /// <summary>
    /// A global state parameter whose values are of type T (an enum of the states).
    /// </summary>
    public class AudioGlobalParameter<T> {
        public AudioGlobalParameter(string name) {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString() {
            return Name;
        }
    }
}
