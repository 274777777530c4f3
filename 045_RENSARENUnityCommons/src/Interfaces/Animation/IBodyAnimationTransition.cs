using RENSAREN.UnityCommons.Interfaces.Visualization.Animation;

namespace RENSAREN.UnityCommons.Interfaces.Animation
{
	/// <summary>
	/// Defines a body animation transition.
	/// </summary>
	public interface IBodyAnimationTransition
	{
		#region Methods

		/// <summary>
		/// t is the blend progress passed to each update.
		/// </summary>
		void Update(IAnimationUtilities utilities, float t);
		void SetTarget(TargetConfiguration targetState);

		#endregion
	}
}
