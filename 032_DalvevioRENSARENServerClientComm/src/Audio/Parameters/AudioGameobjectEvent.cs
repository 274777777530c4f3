namespace Dalvevio.Audio.Parameters {
    /// <summary>
    /// An audio event that plays on a game object (shots, impacts, steps). The audio engine knows
    /// it by its name.
    /// </summary>
    public class AudioGameobjectEvent {
        public AudioGameobjectEvent(string name) {
            Name = name;
        }

        public string Name { get; set; }

        public override string ToString() {
            return Name;
        }
    }
}
