/*
 * Reloads the executing entity, treated as the weapon, from ammo stacks held by the activity
 * source. The calculation builds a result whose Target is the source. ApplySingleStateChange reads
 * the weapon's caliber and walks the Target's matching ammo stacks, moving ammo stack by stack. It
 * records each touched entity once and clears emptied stacks from the Target's inventory
 * afterwards. CreateVisualizationItem then emits one inventory update per recorded entity, so it
 * only reflects changes when called after the state change.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ReloadSourceWeaponCalculation : ASourceCalculation
    {
        private static ReloadSourceWeaponCalculation sInstance;
        /// <summary>
        /// Created on first access and reused by every later caller.
        /// </summary>
        public static ReloadSourceWeaponCalculation Instance { get { return sInstance ?? (sInstance = new ReloadSourceWeaponCalculation()); } }

        public ReloadSourceWeaponCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            activityContext.ResultBuilder.AddSourceResult(new ReloadSourceWeaponCalculationResult(activityContext.Source, activityContext.ExecutingEntity));
        }

    }

    public class ReloadSourceWeaponCalculationResult : ACalculationResult
    {
        readonly Entity mExecutingEntity;
        /// <summary>
        /// Filled only through AddModifiedEntity, so it holds no duplicates and keeps first-touch
        /// order, which becomes the order of visualization items.
        /// </summary>
        private List<Entity> mModifiedEntities = new List<Entity>();

        public ReloadSourceWeaponCalculationResult(Entity target, Entity executingEntity)
            : base(target)
        {
            mExecutingEntity = executingEntity;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // A weapon without a WeaponDefinitionComponent yields caliber 0, which is passed on
            // unchanged.
            var caliber = GetCaliber(mExecutingEntity);
            var ammoStacks = Target.GetAmmoStacks(caliber);
            if (ammoStacks.Any())
            {
                foreach (var ammoStack in ammoStacks)
                {
                    IStatusValueSystem statusValueSystem = gameworldInstance.MetaSystemsContext.StatusValueSystem;
                    StatusValue ammoValue = ammoStack.GetComponent<StatusValueContainer>().GetById(GameLogicIDs.ItemStatusValues.Ammo);
                    // Free room in the weapon, read before this stack's transfer; for example,
                    // MaxValue 30 and Value 12 give 18.
                    int ammoToReload = AmmoToReload(mExecutingEntity);
                    //first reload
                    statusValueSystem.ApplyDelta(mExecutingEntity, GameLogicIDs.ItemStatusValues.Ammo, ammoValue.Value);
                    //then delete ammo;
                    statusValueSystem.ApplyDelta(ammoStack, GameLogicIDs.ItemStatusValues.Ammo, -ammoToReload);
                    // The weapon is re-added on every pass but stays a single entry.
                    AddModifiedEntity(ammoStack);
                    AddModifiedEntity(mExecutingEntity);

                    // Room is measured again after the transfer; once the weapon is full the
                    // remaining stacks are left untouched.
                    if (AmmoToReload(mExecutingEntity) <= 0)
                    {
                        break;
                    }
                }
                // Runs once, after all transfers, rather than inside the loop over the stacks.
                gameworldInstance.MetaSystemsContext.InventorySystem.RemoveEmptyItemStacks(Target);
            }

            return ControlFlowResult.Continue;
        }

        private void AddModifiedEntity(Entity entity)
        {
            if (!mModifiedEntities.Contains(entity))
            {
                mModifiedEntities.Add(entity);
            }
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            var queue = new VisualizationQueue("");
            foreach (var modifiedEntity in mModifiedEntities)
            {
                queue.Enqueue(visualizationItemFactory.CreateInventoryItemUpdateVisualizationItem(modifiedEntity));
            }

            return queue;
        }

        /// <summary>
        /// Computes MaxValue minus Value of the Ammo status value, truncated to int. It returns 0
        /// when the container or the value is absent, which also ends the loop above after the
        /// first stack.
        /// </summary>
        private int AmmoToReload(Entity executingEntity)
        {
            StatusValueContainer svContainer;
            StatusValue svContainerData;
            if (executingEntity.TryGetComponent(out svContainer))
            {
                if (svContainer.TryGet(GameLogicIDs.ItemStatusValues.Ammo, out svContainerData))
                {
                    return (int)(svContainerData.MaxValue - svContainerData.Value);
                }
            }
            return 0;
        }

        /// <summary>
        /// Falls back to caliber 0 when the entity has no WeaponDefinitionComponent.
        /// </summary>
        private int GetCaliber(Entity executingEntity)
        {
            WeaponDefinitionComponent component;
            if (executingEntity.TryGetComponent(out component))
            {
                return component.Caliber;
            }
            return 0;
        }
    }
}
