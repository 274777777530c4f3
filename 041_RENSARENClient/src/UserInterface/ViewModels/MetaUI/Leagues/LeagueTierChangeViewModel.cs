namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues {
	#region Using directives

	using RENSAREN.Client.Interfaces.ViewModels.Leagues;
	using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

	#endregion

	/// <summary>
	/// A generic implementation of <see cref="ILeagueTierChangeViewModel"/>.
	/// </summary>
	public class LeagueTierChangeViewModel : ILeagueTierChangeViewModel {

		#region Properties

		/// <inheritdoc />
		public LeagueTier LeagueTier { get; set; }

		/// <inheritdoc />
		public int LeaguePoints { get; set; }

		/// <inheritdoc />
		public string Text { get; set; }

		/// <inheritdoc />
		public string Title { get; set; }
		
		#endregion
	}
}
