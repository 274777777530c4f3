/*
 * Holds fixed display data for one base character stat. It keeps the caller's name, description
 * and icon file, builds the icon path by prefixing the base-stats texture folder, and uses the
 * default color scheme. Nothing changes after construction, and Update does nothing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface.Setup;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
    public class CharacterBaseStatViewModel : ICharacterBaseStatViewModel
    {
        private const string AFFLICTION_BASE_PATH = "UI/Textures/BaseStats/";
        /// <summary>
        /// Fixed at -1, the same value the perk and status effect models use for entries without
        /// stages.
        /// </summary>
        public int Stage { get; } = -1;

        public CharacterBaseStatViewModel(Entity entity, string baseStat, string description, string iconName )
        {
            Entity = entity;
            Description = description;
            ItemName = baseStat;
            Color = ColorManager.Get(ColorManager.Scheme.DefaultColor);
            IconPath = AFFLICTION_BASE_PATH + iconName;

            isBad = false;
        }

        public Entity Entity { get; }
        public string IconPath { get; }
        public string ItemName { get; }
        public bool IsTwoSlotItem { get; }
        public void Update()
        {
        }

        public bool IsVisibleInUi { get; }
        public string Description { get; }
        public Color Color { get; }
        public bool isBad { get; }
    }
}
