/*
 * Plain trade record with a settable id, owner, bag and money value; Size and Quantity are never
 * assigned here and stay zero.
 */
using Dalvevio.GameLogic.Currency;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Items
{
    public class Cheque : ITradeable
    {
#region ITradeable implementation
        public ulong Id { get; set; }

        public IIdentifiable Owner { get; set; }

        public IBag Bag { get; set; }

        public Money Value { get; set; }
        public float Size { get; private set; }
        public uint Quantity { get; private set; }
#endregion
    }
}
