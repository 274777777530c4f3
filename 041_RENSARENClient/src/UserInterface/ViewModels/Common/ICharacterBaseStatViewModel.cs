namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
	/// <summary>
	/// Base stat of a character (strength and the like) as shown in the UI.
	/// </summary>
	public interface ICharacterBaseStatViewModel : ICharacterStatusViewModel
	{
	}
}
