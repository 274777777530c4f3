/*
 * Playback controls for the end credits: play, stop, pause and resume.
 */
namespace RENSAREN.Client.UIController.MenuUI
{
	public interface IEasyEndCredits
	{
		void Play();
		void Stop();
		void Pause();
		void Resume();
	}
}
