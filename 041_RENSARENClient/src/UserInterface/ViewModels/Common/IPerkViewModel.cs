namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
	/// <summary>
	/// Perk of a character, shown through the shared character status interface.
	/// </summary>
	public interface IPerkViewModel : ICharacterStatusViewModel
	{
	}
}
