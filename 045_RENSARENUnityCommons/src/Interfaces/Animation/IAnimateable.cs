/*
 * Exposes an Animator and a visibility flag for anything that can be animated.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Animation
{
	public interface IAnimateable
	{
		#region Attributes

		Animator Animator { get; } 
		bool Visible { get; }

		#endregion
	}
}
