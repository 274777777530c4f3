/*
 * Contract for moving the selection to the first selectable UI element.
 */
namespace RENSAREN.Client.UIController.Inventory
{
	public interface ICanSelectFirstUiElement
	{
		void SelectFirstSelectableUIElement();
	}
}
