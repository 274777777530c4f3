/*
 * Receives transition-state callbacks for reaching the last state, a clip timeout, and finishing.
 */
namespace RENSAREN.UnityCommons.Interfaces.Animation
{
	public interface ITransitionStateReceiver
	{
		void OnLastStateReached();
		void OnTimeOut(string clipName);
		void OnFinished();
	}
}
