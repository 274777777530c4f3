/*
 * Plays music by name, given a start volume and an end volume.
 */
namespace RENSAREN.UnityCommons.Interfaces.Utilities
{
    public interface IMusicPlayer
    {
        void PlayMusic(string musicName, float startVolume, float endVolume);
    }
}
