/*
 * Holds the current context-menu choice: the selected item, the activity under its
 * InventoryItemContextSkill alias, the skill definition and the trigger context.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using InventoryItemContextSkill = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Activity;

namespace RENSAREN.Client.UIController.Inventory {
    public class SelectedContextMenuSkill {
        public InventoryItemContextSkill ItemContextSkill;
        public SkillDefinition Skill;
        public ITriggerActivityContext TriggerContext;
        public SelectedItem SelectedItem;

        /// <summary>
        /// All four fields are overwritten together, so no part of an earlier choice remains; Clear
        /// nulls all four.
        /// </summary>
        public void Set(SelectedItem item, InventoryItemContextSkill itemContextSkill, SkillDefinition skill, ITriggerActivityContext context) {
            ItemContextSkill = itemContextSkill;
            Skill = skill;
            SelectedItem = item;
            TriggerContext = context;
        }

        public void Clear() {
            ItemContextSkill = null;
            Skill = null;
            TriggerContext = null;
            SelectedItem = null;
        }
    }
}
