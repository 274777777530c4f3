/*
 * Visualization item that equips a weapon on an entity's visual representation. Execute looks up
 * the visual entity by the logical entity's id and hands it every weapon item from all of its
 * slots. It then selects the given weapon. When doitfast is set, it passes a no-op instead of the
 * item's finish callback.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Visualization.Animation
{
    public class EquipWeaponVisualizationItem : AVisualizationItem
    {
        public override void Execute()
        {
            IVisualEntity visualEntity;

            // If no visual entity is registered for this id, a warning is logged and nothing else
            // runs.
            if (!mVisualEntityRegistry.TryGet(mEntity.Id, out visualEntity))
            {
                Logger.Default.Warning($"{nameof(EquipWeaponVisualizationItem)}: Couldn't find visual entity for {mEntity}");
                return;
            }

            SlotsComponent slotsComponent;
            // The weapon set is refreshed only when the entity has a SlotsComponent. The selection
            // below runs either way.
            if (visualEntity.Entity.TryGetComponent(out slotsComponent))
            {
                // Items from every slot count as weapons when they carry a
                // WeaponDefinitionComponent.
                var weapons = slotsComponent.Slots.SelectMany(s => s.Value.Items.Where(i => i.HasComponent<WeaponDefinitionComponent>())).ToList();
                visualEntity.PrepareWeapons(weapons.ToArray());
            }

            // With doitfast the selection gets an empty action, so GetFinishCallback is not called
            // for this item.
            visualEntity.SelectCurrentWeapon(mWeapon, mDoitfast ? () => { } : GetFinishCallback());
        }

        private readonly bool mDoitfast;
        private readonly Entity mEntity;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly Entity mWeapon;

        public override string ToString()
        {
            return $"{nameof(EquipWeaponVisualizationItem)}(entity: {mEntity}, weapon: {mWeapon}, doItFast: {mDoitfast})";
        }

        public EquipWeaponVisualizationItem(IVisualEntityRegistry visualEntityRegistry, Entity entity, Entity weapon, bool doitfast = false)
        {
            mVisualEntityRegistry = visualEntityRegistry;
            mEntity = entity;
            mWeapon = weapon;
            mDoitfast = doitfast;
        }
    }
}
