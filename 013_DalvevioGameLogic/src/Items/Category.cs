/*
 * Category tree in which Root is its own parent and every other node links to a parent; a Category
 * built from an id alone hangs directly under Root.
 */
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Items
{
    public class Category : IIdentifiable
    {
        public static Category Root { get; private set; }

        static Category()
        {
            Root = new Category(null, 0);
            Root.Parent = Root;
        }
        public Category Parent { get; private set; }
        public bool IsRoot { get { return ReferenceEquals(this, Root); } }

        public Category(ulong id) : this(Root, id)
        {
        }

        public Category(Category parent, ulong id)
        {
            Parent = parent;
            Id = id;
        }

        /// <summary>
        /// Walks up the parents comparing Ids, so Sword under Weapons under Root is 2 from Root;
        /// reaching Root without a match yields int.MaxValue, which IsDescendantOf reads as
        /// unrelated.
        /// </summary>
        public int GetDistanceFrom(Category ancestor)
        {
            if (ancestor.Id == Id)
                return 0;
            if (IsRoot)
                return int.MaxValue;

            var distance = Parent.GetDistanceFrom(ancestor);
            return distance == int.MaxValue ? distance : distance+1;
        }

        public bool IsDescendantOf(Category ancestor)
        {
            return int.MaxValue > GetDistanceFrom(ancestor);
        }
        public ulong Id { get; private set; }
    }
}
