/*
 * Declares a transition that is started, advanced with a time delta, and can be force-stopped.
 */
namespace RENSAREN.UnityCommons.Interfaces.Animation
{
	public interface IAnimationTransition
	{
		#region Methods

		void ForceStop();
		void Start();
		void Update(float delta);

		#endregion

		#region Attributes

		bool IsPlaying { get; }
		bool Interruptable { get; } 

		#endregion
	}
}
