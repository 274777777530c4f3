/*
 * Static factories for per-category slot tables, each returning a new dictionary from slot
 * identifier to an int. The armor, backpack and weapon tables give their own slot the highest
 * value and add BaseInventory and, for armor and backpacks, Hand with lower values. Unique items
 * list only the Unique slot.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items
{
    public static class ValidSlotsConfigs
    {
        /// <summary>
        /// A fresh dictionary per call keeps one item's table separate from another's. The
        /// collection initializer calls Add, so two identifiers with the same value would throw
        /// ArgumentException.
        /// </summary>
        public static Dictionary<int, int> BodyArmor()
        {
            return new Dictionary<int, int>()
            {
                {GameLogicIDs.SlotIdentifiers.Body, 3},
                {GameLogicIDs.SlotIdentifiers.BaseInventory, 2},
                {GameLogicIDs.SlotIdentifiers.Hand, 1},
            };
        }

        public static Dictionary<int, int> HeadArmor()
        {
            return new Dictionary<int, int>()
            {
                {GameLogicIDs.SlotIdentifiers.Head, 3},
                {GameLogicIDs.SlotIdentifiers.BaseInventory, 2},
                {GameLogicIDs.SlotIdentifiers.Hand, 1},
            };
        }

        public static Dictionary<int, int> LegArmor()
        {
            return new Dictionary<int, int>()
                   {
                       {GameLogicIDs.SlotIdentifiers.Leg, 3},
                       {GameLogicIDs.SlotIdentifiers.BaseInventory, 2},
                       {GameLogicIDs.SlotIdentifiers.Hand, 1},
                   };
        }

        public static Dictionary<int, int> Backpacks()
        {
            return new Dictionary<int, int>()
                   {
                       {GameLogicIDs.SlotIdentifiers.Backpack, 3},
                       {GameLogicIDs.SlotIdentifiers.BaseInventory, 2},
                       {GameLogicIDs.SlotIdentifiers.Hand, 1}
                   };
        }

        public static Dictionary<int, int> UniqueItems()
        {
            return new Dictionary<int, int>()
            {
                {GameLogicIDs.SlotIdentifiers.Unique, 3},
            };
        }

        /// <summary>
        /// Weapons give Hand 3 and BaseInventory 1 and, unlike the armor and backpack tables, list
        /// no third slot.
        /// </summary>
        public static Dictionary<int, int> Weapons()
        {
            return new Dictionary<int, int>()
            {
                {GameLogicIDs.SlotIdentifiers.Hand, 3},
                {GameLogicIDs.SlotIdentifiers.BaseInventory, 1},
            };
        }
    }
}
