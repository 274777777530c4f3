namespace RENSAREN.UnityCommons.Interfaces.Animation.Parameter
{
	/// <summary>
	/// Defines an animation parameter factory.
	/// </summary>
	public interface IAnimationParameterFactory
	{
		/// <summary>
		/// Creates a writable parameter with the given name.
		/// </summary>
		IModifyableAnimationParameter Create(string name);
	}
}
