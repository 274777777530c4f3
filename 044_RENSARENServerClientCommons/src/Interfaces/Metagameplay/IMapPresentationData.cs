namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
	/// <summary>
	/// presentation data about a map
	/// </summary>
	public interface IMapPresentationData
	{
		/// <summary>
		/// Gets the name of the map.
		/// no spaces
		/// no new lines
		/// 
		/// README: MustMatchTheNamingOfMapsInTheRENSAREN_Mission_MapsDirectory
		/// </summary>
		/// <value>
		/// The name of the map.
		/// </value>
		string MapName { get; }

		/// <summary>
		/// Gets the id.
		/// </summary>
		/// <value>
		/// The id.
		/// </value>
		ulong Id { get; }

		/// <summary>
		/// Gets or sets the display name.
		/// fill out as many lines as necessary. the textfield will wrap the text
		/// </summary>
		string DisplayName { get; set; }

		/// <summary>
		/// Gets or sets the icon name.
		/// fill out only one line
		/// </summary>
		/// <value>
		/// The icon.
		/// </value>
		string Icon { get; set; }
	}
}
