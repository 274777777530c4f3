using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Animation
{
	/// <summary>
	/// Defines an animation parameter.
	/// </summary>
	public interface IAnimationParameter
	{
		#region Events
		/// <summary>
		/// Raised when the event of this parameter is triggered.
		/// </summary>
		event Action OnEventTriggered;

		#endregion

		#region Methods

		/// <summary>
		/// Gets the momentary setter.
		/// </summary>
		/// <param name="value">The value to store as setter.</param>
		/// <returns>A AnimationParameterSetter that holds the info about the parameter to set and the new value that is set as momentary value.</returns>
		IAnimationParameterSetter GetMomentarySetter(int value);
		/// <summary>
		/// Gets the persistent setter.
		/// </summary>
		/// <param name="value">The value to store as setter.</param>
		/// <returns>A AnimationParameterSetter that holds the info about the parameter to set and the new value that is set as permanent value.</returns>
		IAnimationParameterSetter GetPersistentSetter(int value);
		/// <summary>
		/// Sets the blend value for this parameter.
		/// </summary>
		void SetBlending(float value);

		/// <summary>
		/// Updates the parameter.
		/// </summary>
		void Update();

		#endregion
	}
}
