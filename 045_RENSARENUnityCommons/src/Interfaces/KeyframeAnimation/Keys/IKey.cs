namespace RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Keys
{
    /// <summary>
    /// The value one animator should reach at a keyframe. Each animator makes its own keys and
    /// reads them back as its own type, so keys of another animator are ignored.
    /// </summary>
    public interface IKey
    {
    }
}
