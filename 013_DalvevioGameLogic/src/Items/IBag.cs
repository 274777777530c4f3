using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Items
{
	public interface IBag : IEnumerable<Item>, IModifierProvider
	{
		/// <summary>
		/// Capacity by total size, as opposed to the number of slots.
		/// </summary>
		uint MaximumSize { get; set; }
		/// <summary>
		/// Most items of one kind that one stack may hold.
		/// </summary>
		uint MaximumStack { get; set; }

		/// <summary>
		/// Indicates whether an auto routed item should replace existing items if the bag is full.
		/// </summary>
		bool DestroyOnReplace { get; set; }
		/// <summary>
		/// Full by either slot count or size.
		/// </summary>
		bool IsFull { get; }

		bool IsFullBySlots { get; }

		/// <summary>
		/// Indicates whether this bag can fit another item according to its max size.
		/// </summary>
		bool IsFullBySize { get; }
		bool CanBeUsedAsAutoRoutingTarget { get; set; }

		/// <summary>
		/// You can use this to restrict what categories of items a bag accepts.
		/// </summary>
		IEnumerable<Category> AcceptedCategories { get; }

		uint Size { get; }
		/// <summary>
		/// Each constraint takes the current items and two items and returns whether the change is
		/// allowed.
		/// </summary>
		IEnumerable<System.Func<IEnumerable<Item>, Item, Item, bool>> Constraints { get; }

		/// <summary>
		/// Called with the item that an auto routed item replaced.
		/// </summary>
		System.Action<Item> OnItemReplaced { get; set; }
		/// <summary>
		/// True for the null object bag, so callers can test it instead of checking for null.
		/// </summary>
		bool IsNull { get; }
		void AcceptCategory(Category category);
		void AddConstraint(System.Func<IEnumerable<Item>, Item, Item, bool> constraint);
		void Add(Item item);
		IBag CloneStructurally();
		/// <summary>
		/// CanFitItem looks at capacity; WouldAcceptItem also looks at categories and constraints.
		/// </summary>
		bool CanFitItem(Item item);
		bool WouldAcceptItem(Item item);
		void Accept(IBagVisitor visitor);
		void Clear();
		/// <summary>
		/// True when the bag holds at least that quantity of the blueprint.
		/// </summary>
		bool HasItem(ItemBlueprint blueprint, uint quantity);
	}
}
