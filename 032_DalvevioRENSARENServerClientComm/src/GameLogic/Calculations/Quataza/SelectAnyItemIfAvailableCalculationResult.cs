/*
 * Chooses an item from the target's hand slot and selects it through the equipment system, then
 * reports the switch for visualization. ApplySingleStateChange stores the chosen item in mWeapon,
 * and CreateVisualizationItem reads that field, so a switch is shown only after the state change
 * has made a selection.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class SelectAnyItemIfAvailableCalculationResult : ACalculationResult {
        /// <summary>
        /// Stays null until a selection is made; this field is the only link between the state
        /// change and its visualization.
        /// </summary>
        private Entity mWeapon;

        public SelectAnyItemIfAvailableCalculationResult(Entity target) : base(target) {
        }

        // --- ACalculationResult implementation

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            SlotsComponent slotsComponent;
            if (Target.TryGetComponent(out slotsComponent)) {
                List<Entity> allWeapons = new List<Entity>();
                Slot rightHand;
                // Only the Hand slot is searched, and a target without that slot leaves the list
                // empty so nothing is selected.
                if (slotsComponent.Slots.TryGetValue(GameLogicIDs.SlotIdentifiers.Hand, out rightHand)) {
                    allWeapons.AddRange(rightHand.Items);
                }

                if (allWeapons.Any()) {
                    // Fallback candidates are items with a weapon definition and no Ammo status
                    // value, with the highest DamageMaximum first; a missing DamageMaximum counts
                    // as 0.
                    var weaponsInBattle = allWeapons.Where(i => i.HasComponent<WeaponDefinitionComponent>() && !i.HasStatusValue(GameLogicIDs.ItemStatusValues.Ammo)).ToList().OrderByDescending(i => i.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.DamageMaximum, 0f));
                    // Preferred candidates are any items whose Ammo value is above 0, with the
                    // most ammo first and no weapon definition required; for example, items with
                    // ammo 3 and 7 give the one with 7.
                    var activeWeapon = allWeapons.Where(i => i.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.Ammo, 0f) > 0).ToList().OrderByDescending(i => i.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.Ammo, 0f));
                    // Items with ammo win over the fallback list. OrderByDescending is stable, so
                    // ties keep the hand slot's order.
                    if (activeWeapon.Any()) {
                        mWeapon = activeWeapon.First();
                        gameworldInstance.MetaSystemsContext.EquipmentSystem.SelectItem(mWeapon, Target, false);
                    }
                    else if (weaponsInBattle.Any()) {
                        mWeapon = weaponsInBattle.First();
                        gameworldInstance.MetaSystemsContext.EquipmentSystem.SelectItem(mWeapon, Target, false);
                    }
                }
            }

            return ControlFlowResult.Continue;
        }

        /// <summary>
        /// Shows the weapon switch for the weapon selected above, or returns null when nothing was
        /// selected.
        /// </summary>
        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
            if (mWeapon != null) {
                return visualizationItemFactory.CreateWeaponSwitchVisualizationItem(Target, mWeapon);
            }
            return null;
        }
    }
}
