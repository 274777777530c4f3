/*
 * Refreshes the weapons a visual entity has prepared so they match the weapon items in its game
 * entity's slots. Execute looks the entity up in the visual registry by id and logs a warning and
 * stops if no visual exists. Otherwise it gathers the slot items that carry a
 * WeaponDefinitionComponent and hands them to PrepareWeapons as one array.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.Visualization.Animation
{
    public class UpdateWeaponVisualizationItem : AVisualizationItem
    {
        public UpdateWeaponVisualizationItem(IVisualEntityRegistry visualEntityRegistry, Entity entity)
        {
            mVisualEntityRegistry = visualEntityRegistry;
            mEntity = entity;
        }

        public override void Execute()
        {
            if (!mVisualEntityRegistry.Exists(mEntity.Id))
            {
                Logger.Default.Warning(string.Format("{0}: Couldn't find visual entity for {1}",
                                                                      GetType().Name, mEntity));
                return;
            }

            IVisualEntity visualEntity;
            if (!mVisualEntityRegistry.TryGet(mEntity.Id, out visualEntity))
            {
                return;
            }

            SlotsComponent slotsComponent;
            // Components are read from the registered visual's Entity rather than from mEntity. An
            // entity without a SlotsComponent leaves the visual untouched.
            if (visualEntity.Entity.TryGetComponent(out slotsComponent))
            {
                List<Entity> weaponsToPrepare = new List<Entity>();
                foreach (var slotPair in slotsComponent.Slots)
                {
                    // Items from all slots are flattened into one list in slot enumeration order.
                    // For example, a slot holding a rifle and a medkit followed by a slot holding
                    // a pistol yields [rifle, pistol].
                    weaponsToPrepare.AddRange( slotPair.Value.Items.Where(i => i.HasComponent<WeaponDefinitionComponent>()));
                }

                // This runs even when no weapon was found, in which case an empty array is passed.
                visualEntity.PrepareWeapons(weaponsToPrepare.ToArray());
            }
        }

        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly Entity mEntity;
    }
}
