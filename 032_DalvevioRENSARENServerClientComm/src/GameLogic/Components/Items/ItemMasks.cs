/*
 * Describes an item's shape as a flat bool array together with its width, and provides two
 * ready-made masks. The == operator compares width, array length and each cell in turn.
 * Equals(object) first screens out null, identity and a differing runtime type before calling the
 * protected Equals.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items
{
    public class ItemMask
    {
        public int MaskWidth { get; set; }
        public bool[] Mask { get; set; }
        [UsedImplicitly]
        public ItemMask()
        {
        }
        /// <summary>
        /// Requires the same width and passes the two Mask arrays to object.Equals.
        /// </summary>
        protected bool Equals(ItemMask other)
        {
            return MaskWidth == other.MaskWidth && Equals(Mask, other.Mask);
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The types must match exactly, so a subclass instance never equals a base ItemMask.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((ItemMask) obj);
        }

        /// <summary>
        /// Two nulls are equal, and exactly one null is unequal. Otherwise the masks differ on
        /// width, array length or any cell. Example: {1,[true]} against {2,[true,true]} fails on
        /// width before the loop runs.
        /// </summary>
        public static bool operator==(ItemMask value0, ItemMask value1)
        {
            if (ReferenceEquals(value0, null) && ReferenceEquals(value1, null))
            {
                return true;
            }
            if ((ReferenceEquals(value0, null) && !ReferenceEquals(value1, null)) || (!ReferenceEquals(value0, null) && ReferenceEquals(value1, null)))
            {
                return false;
            }
            if (value0.MaskWidth != value1.MaskWidth || value0.Mask.Length != value1.Mask.Length)
            {
                return false;
            }
            for (int i = 0; i < value0.Mask.Length; i++)
            {
                if (value0.Mask[i] != value1.Mask[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static bool operator!=(ItemMask value0, ItemMask value1)
        {
            // Defined through ==, so the two operators always agree.
            return !(value0 == value1);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
    public static class ItemMasks
    {
        /// <summary>
        /// Each call returns a new instance, so callers can change it without affecting other
        /// items.
        /// </summary>
        public static ItemMask OneSlotMask()
        {
            return new ItemMask()
            {
                MaskWidth = 1,
                Mask = new bool[] {true},
            };
        }

        public static ItemMask HorizontalTwoSlotMask()
        {
            return new ItemMask()
            {
                MaskWidth = 2,
                Mask = new bool[] {true, true},
            };
        }
    }
}
