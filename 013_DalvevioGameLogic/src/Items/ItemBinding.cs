/*
 * Item binding modes; NoBind is explicitly zero, so it is the enum's default value.
 */
namespace Dalvevio.GameLogic.Items
{
	public enum ItemBinding
	{
		NoBind = 0,
		BindOnEquip,
		BindOnPickup
	}
}
