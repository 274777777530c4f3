namespace Dalvevio.Audio.Parameters {
    /// <summary>
    /// A switch or value that is set per game object, named as the audio engine knows it. Lets
    /// parameters of different value types be passed together.
    /// </summary>
    public abstract class AnAudioGameobjectParameter {
        protected AnAudioGameobjectParameter(string name) {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString() {
            return Name;
        }
    }
}
