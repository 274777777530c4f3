/*
 * Enumerates three observer policies: Default, MaxValue and MinValue.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
	public enum StatusValueModifierObserverPolicy
	{
		Default,
		MaxValue,
		MinValue
	}
}
