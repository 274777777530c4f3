/*
 * Checks whether the source carries, anywhere in its slots, an item whose template matches the
 * grenade id named by the weapon definition of its currently selected item. The selected item is
 * taken from the CurrentSelectedItemComponent on the source, not from the equipment system.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class SourceHasWeaponGrenadeAmmoCondition : ASourceCondition, IBaseCondition
    {
        public SourceHasWeaponGrenadeAmmoCondition()
        {
        }

        #region Overrides
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            CurrentSelectedItemComponent currentSelectedItemComponent = context.Source.GetComponent<CurrentSelectedItemComponent>();
            // A missing component or an empty selection fails without any failure detail.
            if (currentSelectedItemComponent == null || currentSelectedItemComponent.Entity == null)
            {
                return false;
            }
            
            
            // A selected item without a WeaponDefinitionComponent fails.
            if(currentSelectedItemComponent.Entity.TryGetComponent(out WeaponDefinitionComponent weaponDefinitionComponent))
            {
                return HasItem(context.Source,weaponDefinitionComponent.Grenade);
            }
            return false;
        }
        #endregion

        private bool HasItem(Entity agent, int item)
        {
          
            if (!agent.TryGetComponent(out SlotsComponent slotsData))
            {
                return false;
            }

            // Items without a TemplateReferenceComponent are filtered out before Reference is
            // compared. Quantity is not checked, so any matching item passes.
            return slotsData.Slots.Any(s => s.Value.Items.Where(i => i.HasComponent<TemplateReferenceComponent>()).Any(i => i.GetComponent<TemplateReferenceComponent>().Reference == item));
        }
    }
}
