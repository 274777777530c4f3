/*
 * Describes how a group of skill slots is arranged: group id, slot count, sort mode, spacing, and
 * whether the slot count varies. It also provides two static preset lists: BattleSkillGroupSetup
 * with five entries and MetaSkillGroupSetup with one. Both lists are public mutable static fields,
 * so every reader shares the same list and configuration objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.UIController
{
    public class SkillGroupConfig
    {
        public int GroupId { get; set; }
        public int NumberOfSlots { get; set; }
        public SortMode SortBy { get; set; }
        public int Spacing { get; set; }
        public bool VariableSlotCount { get; set; }

        public enum SortMode
        {
            ByOrder,
            FixSlot,
        }

        /// <summary>
        /// All five entries use NumberOfSlots 0 with VariableSlotCount true and ByOrder sorting.
        /// The four named groups set Spacing 1, while the last entry, identified only by a numeric
        /// id, leaves Spacing at its default of 0.
        /// </summary>
        public static List<SkillGroupConfig> BattleSkillGroupSetup = new List<SkillGroupConfig> 
        {
            new SkillGroupConfig
            {
                GroupId = GameLogicIDs.SkillGroups.WeaponSkillsGroup,
                NumberOfSlots = 0,
                SortBy = SortMode.ByOrder,
                Spacing = 1,
                VariableSlotCount = true
            },
            new SkillGroupConfig
            {
                GroupId = GameLogicIDs.SkillGroups.FixWeaponSkillsGroup,
                NumberOfSlots = 0,
                SortBy = SortMode.ByOrder,
                Spacing = 1,
                VariableSlotCount = true
            },
            new SkillGroupConfig
            {
                GroupId = GameLogicIDs.SkillGroups.MiscSkillGroup,
                NumberOfSlots = 0,
                SortBy = SortMode.ByOrder,
                Spacing = 1,
                VariableSlotCount = true
            },
            new SkillGroupConfig
            {
                GroupId = GameLogicIDs.SkillGroups.HeroSkillGroup,
                NumberOfSlots = 0,
                SortBy = SortMode.ByOrder,
                Spacing = 1,
                VariableSlotCount = true
            },
            new SkillGroupConfig
            {
                GroupId = 2949120,
                NumberOfSlots = 0,
                SortBy = SortMode.ByOrder,
                VariableSlotCount = true
            }

        };

        /// <summary>
        /// Holds one entry with the same numeric id as the last battle entry; Spacing is again left
        /// at 0.
        /// </summary>
        public static List<SkillGroupConfig> MetaSkillGroupSetup = new List<SkillGroupConfig> 
        {
            new SkillGroupConfig
            {
                GroupId = 2949120,
                NumberOfSlots = 0,
                SortBy = SortMode.ByOrder,
                VariableSlotCount = true
            }

        };
    }
}
