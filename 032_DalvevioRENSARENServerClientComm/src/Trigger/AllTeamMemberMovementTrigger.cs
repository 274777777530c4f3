/*
 * Movement trigger that treats the trigger's teams as one group. Its enter activities fire only
 * when every living member of those teams stands in the trigger area, and its leave activities
 * only once the area is empty. Deaths and despawns remove the entity from the area and can
 * complete the group, which fires the enter activities. Activities run from the environment entity
 * against every entity in the area. A running flag keeps deaths caused by those activities from
 * firing the trigger again.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public partial class AllTeamMemberMovementTrigger : ARuntimeMovementTrigger
    {
        /// <summary>
        /// Set only while RunActivities runs; FireIfNecessary returns early while it is set, so a
        /// death or despawn raised by the running activities does not apply the enter activities
        /// again.
        /// </summary>
        private bool mRunning;

        public AllTeamMemberMovementTrigger(IMovementTriggerDefinition movementTriggerDefinition, IGameworldInstance gameworldInstance) :
            base(movementTriggerDefinition, gameworldInstance)
        {
        }

        private IEnumerable<Entity> GetAllEntitiesInTriggerArea()
        {
            return EntitiesInTriggerArea.Select(ae => ae.Key);
        }

        public override void OnEntityDied(Entity entity)
        {
            EntitiesInTriggerArea.Remove(entity);
            FireIfNecessary(entity);
        }

        public override void OnEntityDespawned(Entity entity)
        {
            EntitiesInTriggerArea.Remove(entity);
            FireIfNecessary(entity);
        }

        private void FireIfNecessary(Entity entity)
        {
            // With no living entity left in the area nothing fires. Example: three team members,
            // two alive in the area, and the third dies outside; the two left are all living
            // members, so the enter activities apply with the dead entity as trigger entity.
            if (!GetAllEntitiesInTriggerArea().Where(IsEntityAlive).Any() || mRunning)
            {
                return;
            }

            if (AllowedToApplyOnEnterActivities())
            {
                Apply(MovementTriggerDefinition.OnEnterActivities, entity, IntVector2D.Zero);
            }
        }

        protected override bool AllowedToApplyOnEnterActivities()
        {
            return base.AllowedToApplyOnEnterActivities() && AreAllLivingEntitiesOfTriggerTeamInTriggerArea();
        }

        protected override bool AllowedToApplyOnLeaveActivities()
        {
            // Leave activities also need the area to be completely empty, not just free of team
            // members.
            return base.AllowedToApplyOnLeaveActivities() && EntitiesInTriggerArea.Count == 0;
        }

        protected override bool CheckTeamConstraint(Entity entity)
        {
            TeamComponent teamComponent;
            // Entities without a team component never satisfy the team constraint.
            if (!entity.TryGetComponent(out teamComponent))
            {
                return false;
            }

            return MovementTriggerDefinition.Team.Contains(teamComponent.Team.ID);
        }

        protected override void RunActivities(IEnumerable<ActivityRef> activities, Entity entity, IntVector2D position)
        {
            mRunning = true;
            // The flag is cleared through the disposable at the end of the block, which the using
            // statement also reaches when an activity throws.
            using (new AutoDisposable(() => mRunning = false))
            {
                // The entity and position arguments are not used; the targets are a snapshot of
                // every entity in the area, taken before the activities can change it.
                var entitiesInTriggerArea = GetAllEntitiesInTriggerArea().ToArray();
                GameworldInstance.ActivitySystem.RunTriggerActivities(activities, GameworldInstance.EnvironmentEntity, entitiesInTriggerArea);
            }
        }

        private bool IsEntityInTriggerTeam(Entity entity)
        {
            return MovementTriggerDefinition.Team.Any(teamId => GameworldInstance.MetaSystemsContext.EntitySystem
                .IsOfTeam(entity, teamId));
        }

        private static bool IsEntityAlive(Entity entity)
        {
            return !entity.IsAgentDeadOrDespawned();
        }

        /// <summary>
        /// True when every living entity of the trigger's teams stands in the trigger area; also
        /// true when no such entity is left.
        /// </summary>
        private bool AreAllLivingEntitiesOfTriggerTeamInTriggerArea()
        {
            // The area's entities go into a hash set, so each team member's check is a set lookup.
            var entitiesInArea = new HashSet<Entity>(GetAllEntitiesInTriggerArea());
            return GameworldInstance.MetaSystemsContext.EntitySystem
                .Query(e => IsEntityInTriggerTeam(e) && IsEntityAlive(e))
                .All(entitiesInArea.Contains);
        }

        protected override void ApplyTriggerActivitiesAfterStateChange()
        {
            // EntitiesInTriggerArea holds key-value pairs; on an empty area FirstOrDefault yields
            // a default pair whose key is null, which ends the method.
            var firstOrDefault = EntitiesInTriggerArea.FirstOrDefault();
            if (firstOrDefault.Key == null)
            {
                return;
            }
            if (!AreAllLivingEntitiesOfTriggerTeamInTriggerArea())
            {
                return;
            }
            // IsOnEnterOnLeaveActive picks enter or leave activities, and the first entity of the
            // area serves as the trigger entity.
            Apply(IsOnEnterOnLeaveActive ? MovementTriggerDefinition.OnEnterActivities : MovementTriggerDefinition.OnLeaveActivities, firstOrDefault.Key,
                IntVector2D.Zero);
        }

        protected override void ApplyOnStayActivities(TriggerParameters triggerParameters)
        {
            // On-stay activities run only during the turn of a group whose ID is among the
            // trigger's teams, and only while the area is occupied.
            if (!MovementTriggerDefinition.Team.Any(t => triggerParameters.CurrentGroup.ID == t))
            {
                return;
            }

            var firstOrDefault = EntitiesInTriggerArea.FirstOrDefault();
            if (firstOrDefault.Key == null)
            {
                return;
            }

            if (MovementTriggerDefinition.OnStayActivities.Any())
            {
                RunActivities(MovementTriggerDefinition.OnStayActivities, firstOrDefault.Key, triggerParameters.TargetPosition);
                RemoveTriggerIfTriggerIsOneShot();
            }
        }

        public override bool CheckActivationConditions(RuntimeTriggerContext context)
        {
            // The group check runs first and short-circuits the base conditions.
            return AreAllLivingEntitiesOfTriggerTeamInTriggerArea() && base.CheckActivationConditions(context);
        }
    }
}
