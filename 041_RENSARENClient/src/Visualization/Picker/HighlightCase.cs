using System;

namespace RENSAREN.Client.Visualization.Picker
{
	/// <summary> 
	/// All the possible things you can highlight in game.
	/// </summary>
	[Flags]
	public enum HighlightCase 
	{
		/// <summary>
		/// Flag values begin at bit 2, so they can be combined with a bitwise OR; Cover |
		/// Concealment is 12.
		/// </summary>
		None = 0,
		Cover = 1 << 2,
		Concealment = 1 << 3,
        Sightblocking = 1 << 4
	}
}
