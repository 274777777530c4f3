namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
	/// <summary>
	/// A list of cases relevant for highlighting in the contouring visualization.
	/// </summary>
	public enum VisualEntityOutlineCase
	{
		/// <summary>
		/// Outline categories; Default is the fallback.
		/// </summary>
		InteractiveObjects = 0,
		Ally = 1,
		Enemy = 2,
		Default = 3
	}
}
