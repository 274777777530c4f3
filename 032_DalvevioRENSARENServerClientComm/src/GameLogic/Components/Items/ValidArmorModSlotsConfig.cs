/*
 * Static factories for armor-mod slot tables, each mapping one slot identifier to the value 1.
 * Every call builds a new dictionary, so callers may modify the result freely.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items
{
    public class ValidArmorModSlotsConfig
    {
        public static Dictionary<int, int> Bag()
        {
            return new Dictionary<int, int>()
            {
                {GameLogicIDs.SlotIdentifiers.Chest, 1},
            };
        }

        public static Dictionary<int, int> Adhesive()
        {
            return new Dictionary<int, int>()
            {
                {GameLogicIDs.SlotIdentifiers.Adhesive, 1},
            };
        }

        public ValidArmorModSlotsConfig()
        {
        }
    }
}
