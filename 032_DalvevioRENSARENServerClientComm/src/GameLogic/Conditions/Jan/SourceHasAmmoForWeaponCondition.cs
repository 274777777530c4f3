/*
 * Checks that the executing entity is a weapon stored in one of the source's slot inventories, and
 * that some slot item has a template reference equal to the weapon's caliber. Both checks read the
 * source's SlotsComponent. A missing executing entity, weapon definition or slots component makes
 * the condition fail. A lazily created shared instance is offered alongside the public
 * constructor.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if the source entity has the appropriate ammo for the weapon
    /// </summary>
    public class SourceHasAmmoForWeaponCondition : ASourceCondition, IBaseCondition {
        public static SourceHasAmmoForWeaponCondition Instance {
            get { return sInstance ?? (sInstance = new SourceHasAmmoForWeaponCondition()); }
        }

        private static SourceHasAmmoForWeaponCondition sInstance;

        public SourceHasAmmoForWeaponCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            if (context.ExecutingEntity == null) {
                return false;
            }

            WeaponDefinitionComponent weaponDefinitionComponent;
            if (context.ExecutingEntity.TryGetComponent(out weaponDefinitionComponent)) {
                int weaponCaliber = weaponDefinitionComponent.Caliber;

                SlotsComponent slots;
                if (context.Source.TryGetComponent(out slots)) {
                    var keyValuePairs = slots.Slots;
                    // An item counts as ammo when its TemplateReferenceComponent Reference equals
                    // the weapon's Caliber; items without that component are skipped.
                    bool hasEntitiesWithTemplate = keyValuePairs
                        .Any(s => s.Value.Items.Where(i => i.HasComponent<TemplateReferenceComponent>())
                            .Any(i => i.GetComponent<TemplateReferenceComponent>()
                                .Reference == weaponCaliber));

                    // The weapon also has to sit in some slot's Inventory values; the ammo scan
                    // above has already run even when this part turns out false.
                    return keyValuePairs
                        .Any(s => s.Value.Inventory.ContainsValue(context.ExecutingEntity))
                        && hasEntitiesWithTemplate;
                }
            }

            return false;
        }
    }
}
