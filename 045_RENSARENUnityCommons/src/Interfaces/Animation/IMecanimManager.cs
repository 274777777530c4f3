/*
 * Declares a manager that takes new transitions and body-part targets and is advanced by Update
 * with a time delta. It exposes its transition factory, its utilities and its parameters, which
 * are looked up by name.
 */
using System.Collections.Generic;
using RENSAREN.UnityCommons.Interfaces.Visualization.Animation;

namespace RENSAREN.UnityCommons.Interfaces.Animation
{
	/// <summary>
	/// Defines a unity specific mecanim manager.
	/// </summary>
	public interface IMecanimManager
	{
		#region Methods

		void SetNewTransition(IAnimationTransition transition);
		void SetNewBodyPartAnimation(TargetConfiguration target);
		void Update(float delta);

		#endregion

		#region Attributes

		IAnimationTransitionFactory TransitionFactory { get; }
		IAnimationUtilities Utilities { get; }

		IEnumerable<string> AnimationParameters { get; }
		IAnimationParameter this[string name] { get; }

		bool IsInTransition { get; }

		#endregion
	}
}
