using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Hit area data of a target unit. Only Id goes into savegames; every other property is skipped
    /// when saving.
    /// </summary>
    public class TargetHitAreaComponent : IInstantiableComponent
    {
        /// <summary>
        /// Unique numeric id of this instance.
        /// </summary>
        [SavegameComponentId]
        public int Id { get; set; }

        /// <summary>
        /// Preview order, ignored during savegame serialization (even if processed).
        /// </summary>
        [IgnoreInSavegame]
        public int Order { get; set; }

        /// <summary>
        /// Original source of the hit area. Ignored during savegame serialization (even if processed).
        /// </summary>
        [IgnoreInSavegame]
        public string Name { get; set; }

        /// <summary>
        /// The name of the anchor for this hit area in the target unit's character model.
        /// </summary>
        [IgnoreInSavegame]
        public string AnchorName { get; set; }

        /// <summary>
        /// The path to the icon for this hit area in the information panel. Ignored during savegame serialization (even if processed).
        /// </summary>
        [IgnoreInSavegame]
        public string IconPath { get; set; }

        /// <summary>
        /// True indicates that this collider belongs to the fallback hit area, aka entity core, aka hitarea Torso.
        /// Ignored during savegame serialization (even if processed).
        /// </summary>
        [IgnoreInSavegame]
        public bool IsDefaultHitArea { get; set; }

        /// <summary>
        /// Hit area dependent cover chance modification. Ignored during savegame serialization (even if processed).
        /// </summary>
        [IgnoreInSavegame]
        public float CoverModification { get; set; }

        /// <summary>
        /// Hit area dependent damage modification. Ignored during savegame serialization (even if processed).
        /// </summary>
        [IgnoreInSavegame]
        public float DamageModification { get; set; } = 1.0f;

        /// <summary>
        /// Hit area dependent modification of the chance to hit the target. Ignored during savegame serialization (even if processed).
        /// </summary>
        [IgnoreInSavegame]
        public float ChanceToHitModification { get; set; } = 1.0f;

        /// <summary>
        /// Defaults to 1, like the damage and chance to hit modifications; it is not saved with
        /// savegames.
        /// </summary>
        [IgnoreInSavegame]
        public float TargetAreaWeight { get; set; } = 1.0f;

        /// <summary>
        /// The ids of activities that are blocked by the current state of the hit area. Ignored during savegame serialization (even if processed).
        /// </summary>
        [IgnoreInSavegame]
        public List<int> ActivityIds { get; set; } = new List<int>();

        /// <summary>
        /// The hit area-dependent status effects in status effect net format (status effect id and stack count). Ignored during savegame serialization (even if processed). 
        /// </summary>
        [IgnoreInSavegame]
        public List<int> StatusEffectIds { get; set; } = new List<int>();

        /// <summary>
        /// Kept for construction by reflection; the property initializers supply the defaults.
        /// </summary>
        [UsedImplicitly]
        public TargetHitAreaComponent()
        {
        }

        public object Instantiate()
        {
            // The copy shares the ActivityIds and StatusEffectIds list instances with this
            // component, so changing one list changes it on both.
            return new TargetHitAreaComponent
            {
                Id = Id,
                Name = Name,
                AnchorName = AnchorName,
                IconPath = IconPath,
                Order = Order,
                IsDefaultHitArea = IsDefaultHitArea,
                ActivityIds = ActivityIds,
                StatusEffectIds = StatusEffectIds,
                CoverModification = CoverModification,
                DamageModification = DamageModification,
                ChanceToHitModification = ChanceToHitModification,
                TargetAreaWeight = TargetAreaWeight,
            };
        }
    }
}
