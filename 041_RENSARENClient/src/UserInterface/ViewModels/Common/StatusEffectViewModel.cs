/*
 * Copies an entity's status effect into a fixed display model. Icon, name, description, visibility
 * and the bad flag are read once in the constructor, the color comes from the status effect
 * scheme, and Update does nothing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface.Setup;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
    public class StatusEffectViewModel : IStatusEffectViewModel
    {
        /// <summary>
        /// Fixed at -1, as in the perk and base stat models, for an entry without stages.
        /// </summary>
        public int Stage { get; } = -1;

        public StatusEffectViewModel(Entity entity, StatusEffectComponent statusEffect)
        {
            Entity = entity;
            IconPath = statusEffect.IconPath;
            ItemName = statusEffect.Name;
            IsVisibleInUi = statusEffect.VisibleInUI;
            Description = statusEffect.Description;
            Color = ColorManager.Get(ColorManager.Scheme.StatusEffects);

            isBad = statusEffect.IsBad;
        }

        public Entity Entity { get; }
        public string IconPath { get; }
        public string ItemName { get; }
        public bool IsTwoSlotItem { get; }
        public bool IsVisibleInUi { get; }
        public string Description { get; }
        public Color Color { get; private set; }

        public bool isBad { get; }

        public void Update()
        {
        }
    }
}
