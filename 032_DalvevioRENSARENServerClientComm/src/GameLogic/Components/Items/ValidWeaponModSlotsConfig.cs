/*
 * Static factories for weapon-mod slot tables, each mapping a single identifier (Barrel, TopRail
 * or Magazine) to 1. Every call returns a new dictionary, so one item's table can be changed
 * without touching another's.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items
{
    public class ValidWeaponModSlotsConfig
    {
        public static Dictionary<int, int> Barrel()
        {
            return new Dictionary<int, int>()
            {
                {GameLogicIDs.SlotIdentifiers.Barrel, 1},
            };
        }

        public static Dictionary<int, int> TopRail()
        {
            return new Dictionary<int, int>()
            {
                {GameLogicIDs.SlotIdentifiers.TopRail, 1},
            };
        }

        public static Dictionary<int, int> Magazine()
        {
            return new Dictionary<int, int>()
            {
                {GameLogicIDs.SlotIdentifiers.Magazine, 1},
            };
        }

        public ValidWeaponModSlotsConfig()
        {
        }
    }
}
