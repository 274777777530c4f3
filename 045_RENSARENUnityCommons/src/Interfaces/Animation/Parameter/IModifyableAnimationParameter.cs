namespace RENSAREN.UnityCommons.Interfaces.Animation.Parameter
{
	/// <summary>
	/// Defines a modifiable animation parameter.
	/// </summary>
	public interface IModifyableAnimationParameter : IAnimationParameter
	{
		#region Attributes

		/// <summary>
		/// Name and integer value of the parameter.
		/// </summary>
		string Name { get; }
		int IntValue { get; set; } 

		#endregion
	}
}
