namespace Dalvevio.GameLogic.Attributes
{
	/// <summary>
	/// An interface implemented by attributes whose value depends on other attributes.
	/// </summary>
	public interface IDerivedAttribute
	{
		/// <summary>
		/// Weight scales how much the attribute with that id contributes to this one.
		/// </summary>
		void AddDependency(ulong attributeId, float weight);
	}
}
