namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Tests whether the pointer is over the GUI.
	/// </summary>
	public interface IOverGuiCheck
	{
		OverGuiCheckResult OverGuiCheck();
		bool HasInputFieldFocus();
	}
}
