using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.ActionDefinitions
{
    using System.Linq;
    using RENSAREN.ServerClientCommons.Gameworld.Entities;
    using RENSAREN.ServerClientCommons.GameLogic;
    using RENSAREN.ServerClientCommons.GameLogic.Components.Items;
    using Dalvevio.GameLogic;
    using Dalvevio.Events;
    using RENSAREN.ServerClientCommons.GameLogic.Components;

    /// <summary>
    /// The AI agent actions helper.
    /// </summary>
    public static class AIAgentActionsHelper
    {
        #region Static Values

        /// <summary>
        /// Zero the specified aiAgent.
        /// </summary>
        /// <returns>The zero.</returns>
        /// <param name="aiAgent">Ai agent.</param>
        public static float Zero(IAIAgent aiAgent)
        {
            return 0;
        }

        /// <summary>
        /// Ones the specified aiAgent.
        /// </summary>
        /// <returns>The one.</returns>
        /// <param name="aiAgent">Ai agent.</param>
        public static float One(IAIAgent aiAgent)
        {
            return 1;
        }

        /// <summary>
        /// Minuses the one.
        /// </summary>
        /// <returns>The one.</returns>
        /// <param name="aiAgent">Ai agent.</param>
        public static float MinusOne(IAIAgent aiAgent)
        {
            return -1;
        }
        #region Conditions

        /// <summary>
        /// Bandages the mincoverreq.
        /// </summary>
        /// <returns>The mincoverreq.</returns>
        /// <param name="aiAgent">Ai agent.</param>
        public static float BandageMinCoverReq(IAIAgent aiAgent)
        {
            // Read from the agent's behaviour configuration each time, so changes there take
            // effect on the next call.
            return aiAgent.AIAgentContext.AIBehaviourConfigurationComponent.BandagingMininumCoverRequirement;
        }

        /// <summary>
        /// Heals the mincoverreq.
        /// </summary>
        /// <returns>The mincoverreq.</returns>
        /// <param name="aiAgent">Ai agent.</param>
        public static float HealMinCoverReq(IAIAgent aiAgent)
        {
            return aiAgent.AIAgentContext.AIBehaviourConfigurationComponent.HealingMininumCoverRequirement;
        }

        /// <summary>
        /// Gets the required stance.
        /// </summary>
        /// <returns>The required stance.</returns>
        /// <param name="aiAgent">Ai agent.</param>
        public static int GetRequiredStance(IAIAgent aiAgent)
        {
            // Returns the id of the agent's current stance, so this requirement always matches the
            // stance the agent is in now.
            return aiAgent.AIAgentContext.StanceStateComponent.CurrentState.Id;
        }

        #endregion

        #region Targets

        /// <summary>
        /// Gets the entity I.
        /// </summary>
        /// <returns>The entity I.</returns>
        /// <param name="aiAgent">Ai agent.</param>
        public static int GetEntityID(IAIAgent aiAgent)
        {
            return aiAgent.Entity.Id;
        }

        /// <summary>
        /// Gets the best ranged weapon entity I.d.
        /// </summary>
        /// <returns>The best ranged weapon entity I.d.</returns>
        /// <param name="aiAgent">Ai agent.</param>
        public static int GetBestRangedWeaponEntityID(IAIAgent aiAgent)
        {
            var slotsComponent = aiAgent.AIAgentContext.SlotsComponent;
            // Weapons are sorted by damage, highest first, so the first usable one is the
            // strongest. OrderByDescending is stable, so weapons with equal damage keep their slot
            // order.
            foreach (
                var rangedWeapon in
                slotsComponent.Slots.SelectMany(s => s.Value.Items).Where(IsRangedWeapon).ToArray()
                    .OrderByDescending(WeaponDamage).ToArray())
            {
                float weaponCharge;
                bool weaponAmmoAvailable;
                WeaponAmmoStatus(rangedWeapon, slotsComponent, out weaponCharge, out weaponAmmoAvailable);
                // Either charge or matching ammunition in the slots is enough to pick the weapon.
                // This is looser than the result of WeaponAmmoStatus, which needs both and is
                // ignored here.
                if (weaponCharge > 0 || weaponAmmoAvailable)
                {
                    return rangedWeapon.Id;
                }
            }
            // Returns 0 when no ranged weapon is carried or none is usable, so callers must read 0
            // as no weapon.
            return 0;
        }

        /// <summary>
        /// Gets the ammo status of the specified ranged weapon.
        /// </summary>
        /// <returns><c>true</c> if matching ammo is available and the weapon is charged; otherwise, <c>false</c>.</returns>
        /// <param name="rangedWeapon">Ranged weapon.</param>
        /// <param name="slotsComponent">Slots component.</param>
        /// <param name="weaponCharge">Weapon charge.</param>
        /// <param name="weaponAmmoAvailable">If set to <c>true</c> weapon ammo available.</param>
        public static bool WeaponAmmoStatus(Entity rangedWeapon, SlotsComponent slotsComponent, out float weaponCharge,
            out bool weaponAmmoAvailable)
        {
            StatusValue ammoStateStatusValue;
            var caliber = rangedWeapon.GetComponent<WeaponDefinitionComponent>().Caliber;
            var statusValueContainer = rangedWeapon.GetComponent<StatusValueContainer>();
            // Charge is the fraction of the status value read under this key, so Value 3 with
            // MaxValue 12 gives 0.25.
            weaponCharge =
                statusValueContainer
                    .TryGet(GameLogicIDs.ItemStatusValues.Ammo,
                        out ammoStateStatusValue).ToFloat(() => ammoStateStatusValue.Value / ammoStateStatusValue.MaxValue, 1);
            // Ammunition matches when an item's template reference equals the weapon's caliber.
            // Every slot is searched and items without a template reference are skipped.
            weaponAmmoAvailable = slotsComponent.Slots
                .Any(
                    s =>
                        s.Value.Items.Where(i => i.HasComponent<TemplateReferenceComponent>())
                            .Any(i => i.GetComponent<TemplateReferenceComponent>().Reference == caliber));
            // Returns true only when matching ammunition exists and the charge is above zero.
            return weaponAmmoAvailable && weaponCharge > 0;
        }

        /// <summary>
        /// Gets the weapon damage.
        /// </summary>
        /// <returns>The weapon damage.</returns>
        /// <param name="entity">Entity.</param>
        private static int WeaponDamage(Entity entity)
        {
            // The indexer needs this status to be present. IsRangedWeapon checks only for the
            // container, not for this key. The cast drops the fraction, so 12.9 becomes 12.
            return
                (int)
                    entity.GetComponent<StatusValueContainer>()[GameLogicIDs.ItemStatusValues.DamageMaximum].Value;
        }

        /// <summary>
        /// Determines whether this instance is ranged weapon the specified entity.
        /// </summary>
        /// <returns><c>true</c> if this instance is ranged weapon the specified entity; otherwise, <c>false</c>.</returns>
        /// <param name="entity">Entity.</param>
        private static bool IsRangedWeapon(Entity entity)
        {
            WeaponDefinitionComponent weaponDefinitionComponent;
            // Weapons without a definition are rejected first, because the weapon type is read
            // from it below.
            if (!entity.TryGetComponent(out weaponDefinitionComponent))
            {
                return false;
            }
            // The container is required because WeaponDamage and the charge lookup both read from
            // it.
            if (!entity.HasComponent<StatusValueContainer>())
            {
                return false;
            }
            // Weapons of this type are never treated as ranged.
            if (weaponDefinitionComponent.WeaponType == GameLogicIDs.WeaponTypes.MeleeWeapon)
            {
                return false;
            }
            return true;
        }

        #endregion

        #endregion
    }
}
