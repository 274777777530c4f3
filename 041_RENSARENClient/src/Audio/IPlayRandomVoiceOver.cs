
/*
 * Contract to start voice-over playback, given a last-mercenary-selection flag, and to stop it.
 */
namespace RENSAREN.Client.Audio
{
    public interface IPlayRandomVoiceOver
    {
        void PlayVoiceOver(bool isLastMercSelection);
        void StopVoiceOver();
    }
}
