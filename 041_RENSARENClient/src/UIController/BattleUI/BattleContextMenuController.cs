/*
 * Owns the lifetime of the battle context menu and ties it to the current selection. Open reads
 * the active entity's available battle-context skills, opens a BattleContextMenu with them and
 * suspends camera dragging. A chosen entry selects the skill for its executing entity and
 * interacts with either the target entity or the target cell. Every close path disposes the menu
 * and resumes camera dragging.
 */
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using UnityEngine;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleContextMenuController : IDisposable
    {
        private readonly ISelection mSelection;
        private readonly IInputController mInputController;
        private readonly IPrivivioUILayer mUiLayer;
        private readonly IUnityUIManager mUiManager;
        private readonly IInputManager mInputManager;

        private BattleContextMenu mContextMenu;

        public BattleContextMenuController(IPrivivioUILayer uiLayer, IUnityUIManager uiManager, ISelection selection,
            IInputController inputController, IInputManager inputManager)
        {
            mInputManager = inputManager;
            mUiManager = uiManager;
            mUiLayer = uiLayer;
            mSelection = selection;
            mInputController = inputController;
        }

        public void Dispose()
        {
            DisposeContextMenu();
        }

        public void Close()
        {
            DisposeContextMenu();
        }

        /// <summary>
        /// Camera dragging resumes even when no menu is open, so Close and Dispose can be called at
        /// any time.
        /// </summary>
        private void DisposeContextMenu()
        {
            if (mContextMenu != null)
                mContextMenu.Dispose();
            mContextMenu = null;
            mInputController.CameraDragger.Resume();
        }

        private void OnContextMenuEntry(SkillDefinition skill, Entity entity, Entity executingEntity, IntVector2D targetPosition, Entity target)
        {
            if (skill != null)
            {
                mSelection.SelectSkill(skill, executingEntity, true);
                // A target entity takes precedence; the cell position is used only when the
                // evaluation result held no entity.
                if (target != null)
                {
                    mSelection.InteractWith(target);
                }
                else
                {
                    mSelection.InteractWith(targetPosition);
                }
            }
            // This also runs for a null skill, so choosing nothing still closes the menu and
            // restores camera dragging.
            DisposeContextMenu();
        }

        public void Open()
        {
            var availableSkills = mSelection.ActiveEntity.ActiveBattleContextSkills.AvailableSkills;

            // With no available skills nothing opens and the camera dragger is left untouched.
            if (availableSkills.Any())
            {
                mContextMenu = new BattleContextMenu(mUiLayer, mUiManager, mInputController, mInputManager, OnContextMenuEntry);
                mContextMenu.Open(availableSkills);
                mInputController.CameraDragger.Suspend();
            }
        }

    }
}
