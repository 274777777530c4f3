namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
	/// <summary>
	/// Status effect on a character, shown through the shared character status interface.
	/// </summary>
	public interface IStatusEffectViewModel : ICharacterStatusViewModel
	{
	}
}
