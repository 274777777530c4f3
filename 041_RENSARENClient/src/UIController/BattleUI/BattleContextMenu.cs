/*
 * Builds a skill context menu at the mouse position during battle and turns the chosen entry back
 * into a skill-activation callback. Open turns each skill and its evaluation result into a
 * labelled entry, places a new RectTransform at the cursor and hands both to a
 * ContextMenuUiController. When that menu reports a choice, OnMenuEntry unpacks the stored
 * evaluation result and calls the delegate given at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input;
using UnityEngine;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleContextMenu : IDisposable
    {
        private readonly IPrivivioUILayer mLayer;
        private readonly IUnityUIManager mUnityUiManager;
        private readonly IInputController mInputController;
        private readonly IInputManager mInputManager;
        /// <summary>
        /// Receives the chosen skill, source, executing entity, target cell and target entity. All
        /// of them are null, with an invalid vector, when the menu reports no entry.
        /// </summary>
        private readonly ContextMenuSkillActivatedDelegate mContextMenuSkillActivatedCallback;
        private ContextMenuUiController mContextMenu;

        public BattleContextMenu(IPrivivioUILayer layer,
            IUnityUIManager unityUiManager,
            IInputController inputController,
            IInputManager inputManager,
            ContextMenuSkillActivatedDelegate contextMenuSkillActivatedCallback)
        {
            mInputManager = inputManager;
            mContextMenuSkillActivatedCallback = contextMenuSkillActivatedCallback;
            mUnityUiManager = unityUiManager;
            mLayer = layer;
            mInputController = inputController;
        }

        public void Dispose()
        {
            mContextMenu = null;
        }

        public void Open(Dictionary<SkillDefinition, ActivityEvaluationResult> availableSkills)
        {
            // An empty dictionary does nothing, so no menu or anchor object is created and
            // mContextMenu keeps its previous value.
            if (availableSkills.Any())
            {
                var entries = CreateMenuEntries(availableSkills);
                var mousePosition = mInputController.InputUnityFunctionWrapper.MousePosition;
                // A fresh object carries the RectTransform used as the menu's anchor. The mouse X
                // and Y become its position, with Z fixed at 0.
                var gameObject = new GameObject();
                var position = gameObject.AddComponent<RectTransform>();
                position.position = new Vector3(mousePosition.X, mousePosition.Y, 0);

                mContextMenu = new ContextMenuUiController(entries,
                    position,
                    mLayer,
                    mUnityUiManager,
                    mInputManager,
                    OnMenuEntry,
                    false);
                mContextMenu.Setup();
                mContextMenu.Show(true);
            }
        }

        private void OnMenuEntry(ContextMenuEntry baseEntry)
        {
            // A null entry is still forwarded, with every argument empty, so the receiver learns
            // that the menu finished without a skill.
            if (baseEntry == null)
            {
                mContextMenuSkillActivatedCallback(null, null, null, IntVector2D.InvalidVector, null);
            }
            else
            {
                // Expects the BattleContextMenuEntry objects built in CreateMenuEntries, which
                // carry the skill and its evaluation result.
                var entry = baseEntry as BattleContextMenuEntry;
                ActivityEvaluationResult activityEvaluationResult = entry.Result;
                SkillDefinition skill = entry.Skill;
                mContextMenuSkillActivatedCallback(skill,
                    activityEvaluationResult.Source,
                    activityEvaluationResult.ExecutingEntity,
                    activityEvaluationResult.OriginalTargetPosition,
                    activityEvaluationResult.Target);
            }
        }

        private List<ContextMenuEntry> CreateMenuEntries(Dictionary<SkillDefinition, ActivityEvaluationResult> availableSkills)
        {
            var entries = new List<ContextMenuEntry>();
            foreach (var skillResultPair in availableSkills)
            {
                var skill = skillResultPair.Key;
                var result = skillResultPair.Value;

                var apCosts = result.ActivityCost.StandardActions;
                var contextMenuText = LocalizationManager.Translate(skill.Name);
                // The action-point suffix is added only for a positive standard-action cost. For
                // example, a cost of 2 gives the translated name, a space, then the suffix
                // formatted with 2, while a cost of 0 leaves just the name.
                if (apCosts > 0)
                {
                    contextMenuText += " ";
                    contextMenuText += LocalizationManager.Translate("ContextMenu.ActionPointSuffix", apCosts);
                }
                var entry = new BattleContextMenuEntry
                {
                    Skill = skill,
                    Text = contextMenuText,
                    Result = result,
                    GetColorForState = state => skill.GetSkillButtonColor(state)
                };

                entries.Add(entry);
            }

            return entries;
        }
    }
}
