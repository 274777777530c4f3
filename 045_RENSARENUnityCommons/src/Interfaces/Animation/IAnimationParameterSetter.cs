/*
 * Declares a setter that can be applied or reset and reports whether it holds pending changes.
 */
namespace RENSAREN.UnityCommons.Interfaces.Animation
{
	public interface IAnimationParameterSetter
	{
		#region Methods

		void Apply();
		void Reset();

		#endregion

		#region Attributes

		bool HasChanges { get; }	

		#endregion
	}
}
