/*
 * Builds a context menu of skills for an inventory item and turns a chosen entry into a
 * context-menu skill selection on the inventory manager. Open gathers the skills of every
 * InventoryItemContextSkillComponent on the item's entity. It keeps those found in the static
 * skill data and unlocked for the agent and item, and makes one entry per skill whose conditions
 * pass. A ContextMenuUiController anchored at the item is created only if at least one entry
 * remains. When the menu reports a result, OnMenuEntry calls ContextMenuSkillActivatedCallback
 * with false for a null entry, or with true after the skill is selected.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Setup;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using UnityEngine;
using InventoryItemContextSkill = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Activity;

namespace RENSAREN.Client.UIController.Inventory
{
    public class InventoryContextMenu : IDisposable
    {
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IInventoryUiManager mInventoryManager;
        private readonly IInputManager mInputManager;
        private readonly ISelection mSelection;
        private readonly IUnityUIManager mUiManager;
        /// <summary>
        /// Created by Open and released by Dispose.
        /// </summary>
        private ContextMenuUiController mContextMenu;
        private IPrivivioUILayer mLayer;
        private Action mSkillActivatedCallback;
        /// <summary>
        /// Set by the owner; OnMenuEntry calls it for every menu result, so it has to be assigned
        /// before a menu is opened.
        /// </summary>
        public Action<bool> ContextMenuSkillActivatedCallback;

        public InventoryContextMenu(IGameworldInstance gameworldInstance, ISelection selection, IInventoryUiManager inventoryManager, IInputManager inputManager)
        {
            mInventoryManager = inventoryManager;
            mInputManager = inputManager;
            mUiManager = mInventoryManager.UiManager;
            mGameworldInstance = gameworldInstance;
            mSelection = selection;
        }

        public void Dispose()
        {
            mContextMenu?.Dispose();
            mContextMenu = null;
        }

        public bool Open(SelectedItem selectedItem)
        {
            Entity containerEntity = selectedItem.Entity; // Empty bag, empty silk pouch, corpse
            Entity agentEntity = selectedItem.AgentEntity; // Player, NPC

            // SelectMany flattens the Skills of all such components into one sequence. With no
            // such component the sequence is empty and Open returns false.
            IEnumerable<InventoryItemContextSkill> skillEntries = containerEntity.GetComponents<InventoryItemContextSkillComponent>().SelectMany(p => p.Skills);

            List<ContextMenuEntry> contextMenuEntries = new List<ContextMenuEntry>();
            foreach (InventoryItemContextSkill skillEntry in skillEntries)
            {
                SkillDefinition skill;
                // Entries whose Id is not in the static skill data are skipped without an entry.
                if (mGameworldInstance.StaticData.GameData.Skills.TryGet(skillEntry.Id, out skill))
                {
                    if (mGameworldInstance.SkillSystem.IsSkillUnlocked(skill, agentEntity, containerEntity))
                    {
                        // The skills carry no own-inventory flag here; an unpack skill checks ownership
                        // in its own calculation (SpawnExecutingEntityItemIfOwnedBySource).
                            ContextMenuEntry contextMenuEntry = CreateMenuEntry(selectedItem, skillEntry, skill);
                            // CreateMenuEntry gives null when the skill's conditions fail, which
                            // keeps that skill off the menu.
                            if (contextMenuEntry != null)
                            {
                                contextMenuEntries.Add(contextMenuEntry);
                            }
                    }
                }
            }

            // Example: three unlocked skills, of which one fails its conditions, give two entries
            // and the menu opens. If all three fail, no menu is created and Open returns false.
            if (contextMenuEntries.Any())
            {
                InventoryItemUiController itemController = selectedItem.Controller;
                RectTransform itemRectTransform = itemController.GetAnchor();
                mLayer = itemController.GetLayer();
                // The menu is anchored at the item's rect transform on the item's own UI layer,
                // and it reports results to OnMenuEntry.
                mContextMenu = new ContextMenuUiController(contextMenuEntries, itemRectTransform, mLayer, mUiManager, mInputManager, OnMenuEntry, true);
                mContextMenu.Setup();
                mContextMenu.Show(true);
                return true;
            }
            else
            {
                return false;
            }
        }

        ContextMenuEntry CreateMenuEntry(SelectedItem selectedItem, InventoryItemContextSkill skillEntry, SkillDefinition skill)
        {
            Entity containerEntity = selectedItem.Entity;

            
            // The check runs for the selection's active entity, not for the item's agent entity,
            // and it passes the container entity along.
            BaseCostsAndConditionsEvaluationResult costsAndConditionsResult = mSelection.ActiveEntity.AreBaseCostsAndConditionsAffordable(skill.Activity.Cost, skill.Activity.Condition, skill.Id, 0, null, containerEntity);
            
            int actionCost = costsAndConditionsResult.ActionCost.StandardActions;
            string resultText = LocalizationManager.Translate(skill.Name);
            // Example: a skill costing 2 standard actions shows its translated name, a space, and
            // the ActionPointSuffix text formatted with 2. A cost of 0 adds no suffix.
            if (actionCost > 0)
            {
                resultText += " ";
                resultText += LocalizationManager.Translate("ContextMenu.ActionPointSuffix", actionCost);
            }
            
            // Only failed conditions drop an entry; the full evaluation result, costs included,
            // travels with the entry as Result.
            if (costsAndConditionsResult.ConditionsFailed)
                return null;
            
            
            return new InventoryContextMenuEntry
            {
                SelectedItem = selectedItem,
                Skill = skill,
                SkillEntry = skillEntry,
                Text = resultText,
                Result = costsAndConditionsResult,
                GetColorForState = (state) => skill.GetSkillButtonColor(state)
            };
        }


        private void OnMenuEntry(ContextMenuEntry baseEntry)
        {
            
            
            if (baseEntry == null)
            {
                ContextMenuSkillActivatedCallback(false);
            }
            else
            {
                var entry = (InventoryContextMenuEntry)baseEntry;
                // Equip-in-hand is carried out at once, and it is also selected below like every
                // other skill.
                if (entry.SkillEntry.Id == GameLogicIDs.Skills.EquipItemInHand)
                {
                    // Equip item immediately
                    using (new VisualizationUnitPublisher(mGameworldInstance))
                    {
                        // The equip runs inside a VisualizationUnitPublisher scope that the using
                        // block disposes right after the call.
                        mGameworldInstance.MetaSystemsContext.EquipmentSystem.EquipItemInHand(entry.SelectedItem.AgentEntity, entry.SelectedItem.Entity);
                    }
                }
                
                
                // Each selection gets a fresh, empty trigger context. The controller's split-stack
                // dialog may later add an item amount to it.
                var activityContext = new TriggerActivityContext(new Dictionary<string, float>(), new Dictionary<string, string>());
                mInventoryManager.SelectContextMenuSkill(entry.SelectedItem, entry.SkillEntry, entry.Skill, activityContext);
                ContextMenuSkillActivatedCallback(true);
            }
            
        }
    }
}
