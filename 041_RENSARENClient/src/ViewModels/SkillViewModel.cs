// System

// Dalvevio
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

// Client
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.Client.UserInterface.ViewModels.Common;

using Dalvevio.Core.Compatibility.Functional;

// Unity
using UnityEngine;

namespace RENSAREN.Client.ViewModels
{
    /// <summary>
    /// View model for the skill ui representation.
    /// </summary>
    public class SkillViewModel : ISkillViewModel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="skillDefinition">Reference to the skillDefinition this viewModel was initialized with.</param>
        public SkillViewModel(SkillDefinition skillDefinition)
        {
            // Entity and IsTwoSlotItem are never assigned, so they stay null and false.
            SkillDefinition = skillDefinition;
            ItemName = skillDefinition.Name;
            IconPath = skillDefinition.Icon;
        }

        /// <summary>
        /// Reference to the model Entity.
        /// </summary>
        public Entity Entity { get; }

        /// <summary>
        /// Path of the skill's icon.
        /// </summary>
        public string IconPath { get; }

        /// <summary>
        /// Name of the skill.
        /// </summary>
        public string ItemName { get; }

        /// <summary>
        /// Indicates whether the item occupies two slots.
        /// </summary>
        public bool IsTwoSlotItem { get; }

        /// <summary>
        /// Reference to the model's SkillDefinition instance.
        /// </summary>
        public SkillDefinition SkillDefinition { get; }

        /// <summary>
        /// Interface implementation.
        /// </summary>
        public void Update() { }
    }
}
