/*
 * Result of IOverGuiCheck.OverGuiCheck; the values are 0 to 2 in declaration order.
 */
namespace RENSAREN.Client.UserInterface
{
	public enum OverGuiCheckResult
	{
		NotOverGui,
		OverGuiPreventMouseEvent,
		OverGui
	}
}
