/*
 * Builds animation transitions from a parameter setter, a completion callback and an interruptable
 * flag, either toward a given parameter state or back to the default state.
 */
using System;
using RENSAREN.UnityCommons.Interfaces.Animation;

namespace RENSAREN.UnityCommons.Interfaces.Animation
{
	/// <summary>
	/// Defines an abstract animation transition factory.
	/// </summary>
	public interface IAnimationTransitionFactory
	{
		#region Methods
		IAnimationTransition CreateAnimationTransition(IAnimationParameterSetter parameterSetter, Action onDone, bool isInterruptable);
		IAnimationTransition CreateDefaultStateTransition(IAnimationParameterSetter parameterSetter, Action onDone, bool isInterruptable);
		#endregion
	}
}
