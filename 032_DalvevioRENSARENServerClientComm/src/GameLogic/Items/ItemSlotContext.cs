/*
 * Bundles an item entity with a Slot and an integer index into one settable object, with no logic
 * of its own.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items
{
	public class ItemSlotContext
	{
		public Entity Item
		{
			get;
			set;
		}

		public Slot Slot
		{
			get;
			set;
		}

		public int Index
		{
			get;
			set;
		}
	}
}
