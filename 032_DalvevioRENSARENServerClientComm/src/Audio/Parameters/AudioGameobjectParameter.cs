namespace Dalvevio.Audio.Parameters {
    /// <summary>
    /// A game object parameter whose values are of type T (mostly an enum of the switch's states).
    /// </summary>
    public class AudioGameobjectParameter<T> : AnAudioGameobjectParameter {
        public AudioGameobjectParameter(string name) : base(name) {
        }
    }
}
