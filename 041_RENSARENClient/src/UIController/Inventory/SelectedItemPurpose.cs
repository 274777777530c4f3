/*
 * Reason an item is picked, passed to PickItem; the values are 0, 1 and 2 in declaration order.
 */
namespace RENSAREN.Client.UIController.Inventory
{
	public enum SelectedItemPurpose
	{
		DragAndDrop,
		SkillExecution,
		Undefined
	}
}
