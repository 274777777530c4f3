/*
 * Placeholder transition that never plays and does nothing, so a manager can hold it instead of
 * null and report that it is not in a transition.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using Interfaces.Animation;

		public class NoTransition : IAnimationTransition
		{
			public void Start ()
			{
			}

			public void Update (float delta)
			{
			}

			public bool IsPlaying
			{
				get { return false; }
			}

			public bool Interruptable
			{
				get { return false; }
			}

			public void ForceStop ()
			{
			}

			public bool Completed
			{
				get { return true; }
			}
		}
}
