/*
 * Raised when a bag or router refuses an item; the message carries the reason.
 */
using System;

namespace Dalvevio.GameLogic.Items
{
    public class ItemCouldNotBeAddedException : SystemException
    {
        public ItemCouldNotBeAddedException(string reason) : base(reason)
        {
        }
    }
}
