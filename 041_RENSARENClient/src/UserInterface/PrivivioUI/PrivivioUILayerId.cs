/*
 * Layer ids Low, Medium, High and Overlay, valued 0 to 3 in that order.
 */
namespace RENSAREN.Client.UserInterface.PrivivioUI
{
	public enum PrivivioUILayerId
	{
		Low, Medium, High, Overlay
	}
}
