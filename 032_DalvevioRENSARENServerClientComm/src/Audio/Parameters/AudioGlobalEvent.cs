namespace Dalvevio.Audio.Parameters {
    /// <summary>
    /// An audio event that is not bound to a game object (music, ambience). The audio engine knows
    /// it by its name.
    /// </summary>
    public class AudioGlobalEvent {
        public AudioGlobalEvent(string name) {
            Name = name;
        }

        public string Name { get; set; }

        public override string ToString() {
            return Name;
        }
    }
}
