using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UserInterface;
using static RENSAREN.Client.UserInterface.SkillsView;
using UnityEngine;
using InventoryItemContextSkill = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Activity;

namespace RENSAREN.Client.UIController
{
    /// <summary>
    /// Common base class for visual entries in the context menu.
    /// </summary>
    public abstract class ContextMenuEntry
    {
        /// <summary>
        /// The relevant skill
        /// </summary>
        public SkillDefinition Skill;

        /// <summary>
        /// The text to display
        /// </summary>
        public string Text;

        /// <summary>
        /// Gets the sprite path.
        /// </summary>
        public string SpritePath { get { return Skill.Icon; } }

        /// <summary>
        /// Returns true if the displayed skill can be selected
        /// </summary>
        public abstract bool CanBeSelected { get; }
        /// <summary>
        /// Maps a skill button state to its display colour.
        /// </summary>
        public Func<SkillButtonState, Color> GetColorForState;
    }

    /// <summary>
    /// Visual entry for a skill in the combat context menu
    /// </summary>
    public class BattleContextMenuEntry : ContextMenuEntry
    {
        /// <summary>
        /// The result of the target selection for skills targeting a character/spot.
        /// </summary>
        public ActivityEvaluationResult Result;

        public override bool CanBeSelected
        {
            // Reads Result without a null check, so Result must be set before it is shown.
            get { return Result.SkillWasSuccessful; }
        }
    }

    /// <summary>
    /// Visual entry for a skill in the inventory context menu
    /// </summary>
    public class InventoryContextMenuEntry : ContextMenuEntry
    {
        /// <summary>
        /// The result of checking whether the entity can use the skill
        /// </summary>
        public BaseCostsAndConditionsEvaluationResult Result;

        /// <summary>
        /// The item and position to activate the skill on
        /// </summary>
        public SelectedItem SelectedItem;

        /// <summary>
        /// The item-bound skill
        /// </summary>
        public InventoryItemContextSkill SkillEntry;

        public override bool CanBeSelected
        {
            // Reads Result without a null check, so Result must be set before this is read.
            get { return Result.WasSuccessful; }
        }
    }
}
