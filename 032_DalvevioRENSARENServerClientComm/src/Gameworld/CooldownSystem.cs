/*
 * Tracks per-entity skill cooldowns through a CooldownComponent held in the entity system. In the
 * prepare step of each turn start, every cooldown component in the event's group is lowered by
 * one; the other turn phases do nothing. All other methods fetch the entity's component, attaching
 * a new one when it is absent, and forward the call to it.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using Dalvevio.RENSAREN.ServerClientCommons.Events;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

    public class CooldownSystem : ICooldownSystem, ITurnPhaseListener
    {
        private readonly EntitySystem mEntitySystem;

        public CooldownSystem(EntitySystem entitySystem)
        {
            this.mEntitySystem = entitySystem;
        }

        public void PrepareStartTurn(StartTurnEvent @event)
        {
            foreach (var component in @event.Group.GetEntitiesWith<CooldownComponent>())
            {
                // Delta -1 lowers every cooldown of the component by one at each turn start.
                component.ModifyCooldowns(-1);
            }
        }

        public void StartTurn(StartTurnEvent @event)
        {
        }

        public void ContinueTurn(ContinueTurnEvent @event)
        {
        }

        public void EndTurn(EndTurnEvent @event)
        {
        }

        /// <summary>
        /// Even this query attaches an empty component to an entity that has none.
        /// </summary>
        public bool IsSkillOnCooldown(Entity entity, int skillId)
        {
            return this.GetOrAddCooldownComponent(entity).IsSkillOnCooldown(skillId);
        }

        public void IncreaseCooldownFromCosts(Entity entity, int skillId, int cooldownIncrease)
        {
            this.GetOrAddCooldownComponent(entity).IncreaseCooldown(skillId, cooldownIncrease);
        }

        public void ModifyCooldowns(Entity entity, int delta)
        {
            this.GetOrAddCooldownComponent(entity).ModifyCooldowns(delta);
        }

        public void ModifyCooldown(Entity entity, int skillid, int delta)
        {
            this.GetOrAddCooldownComponent(entity).ModifyCooldown(skillid, delta);
        }

        /// <summary>
        /// Creates the component on first use, so callers never get null.
        /// </summary>
        private CooldownComponent GetOrAddCooldownComponent(Entity entity)
        {
            CooldownComponent cooldownComponent;
            if (!this.mEntitySystem.TryGetComponent(entity, out cooldownComponent))
            {
                cooldownComponent = new CooldownComponent();
                this.mEntitySystem.AddComponent(entity, cooldownComponent);
            }

            return cooldownComponent;
        }
    }
}
