using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
using ITriggerDefinition = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.ITriggerDefinition;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    /// <summary>
    /// A trigger that fires an event when an entity moves over at least one tile of a defined list.
    /// </summary>
    public abstract class ARuntimeMovementTrigger : ITrigger, ISuspendableTrigger, IIdentifieableTrigger
    {
        protected readonly IGameworldInstance GameworldInstance;
        private readonly OnStayTriggerState mOnStayTriggerState;
        protected readonly IMovementTriggerDefinition MovementTriggerDefinition;

        /// <summary>
        /// True if the on enter/on leave logic is active.
        /// </summary>
        protected bool IsOnEnterOnLeaveActive;
        
        public bool IsVisible { get; private set;}

        bool mIsSuspended;
        bool mLastIsSuspended;
        bool mOneShotToBeRemoved;

        /// <summary>
        /// An empty condition list counts as fulfilled; otherwise one fulfilled condition is enough
        /// (any, not all).
        /// </summary>
        bool ActivationConditionsFulfilled =>
            !MovementTriggerDefinition.ActivationConditions.Any() ||
            MovementTriggerDefinition.ActivationConditions.Any(GameworldInstance.MetaSystemsContext.StatusValueSystem.Evaluate);

        /// <summary>
        /// Maps each entity inside the area to the tile where it entered, so leave activities run
        /// relative to that tile and not the entity's current position.
        /// </summary>
        protected readonly Dictionary<Entity, IntVector2D> EntitiesInTriggerArea = new Dictionary<Entity, IntVector2D>();

        protected ARuntimeMovementTrigger(IMovementTriggerDefinition movementTriggerDefinition, IGameworldInstance gameworldInstance)
        {
            MovementTriggerDefinition = movementTriggerDefinition;
            GameworldInstance = gameworldInstance;
            // Evaluated once so that the enter/leave flag and the on-stay state start from the
            // same result.
            var activationConditionsFulfilledOnStart = ActivationConditionsFulfilled;
            IsOnEnterOnLeaveActive = activationConditionsFulfilledOnStart;
            mLastIsSuspended = mIsSuspended = movementTriggerDefinition.SuspendedOnStart;
            // The on-stay state starts Active when the conditions hold and Spent otherwise; its
            // callback runs the on-stay activities for this trigger.
            mOnStayTriggerState = new OnStayTriggerState(movementTriggerDefinition, ApplyOnStayActivities, activationConditionsFulfilledOnStart);
        }

        /// <summary>
        /// Order matters: a light-area definition wins over any team flags, and the all-members
        /// check must come before the plain team check, which it includes.
        /// </summary>
        public static ARuntimeMovementTrigger Create(IMovementTriggerDefinition movementTriggerDefinition, IGameworldInstance gameworldInstance)
        {
            if (movementTriggerDefinition is LightAreaMovementTriggerDefinition)
            {
                return new LightAreaMovementTrigger(movementTriggerDefinition, gameworldInstance);
            }

            if (movementTriggerDefinition.TeamConstraint && movementTriggerDefinition.AllTeamMemberConstraint)
            {
                return new AllTeamMemberMovementTrigger(movementTriggerDefinition, gameworldInstance);
            }

            if (movementTriggerDefinition.TeamConstraint)
            {
                return new TeamRestrictedMovementTrigger(movementTriggerDefinition, gameworldInstance);
            }
            
            return new UnconditionalMovementTrigger(movementTriggerDefinition, gameworldInstance);
        }

        /// <summary>
        /// Is to be called on an entity position update.
        /// Will check if this position update entered or left the monitored area and fire the actions accordingly.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="position">The new position.</param>
        public void OnEntityPositionUpdate(Entity entity, IntVector2D position)
        {
            // A tile only counts as inside when the area contains it and the subclass allows the
            // entity there; otherwise the move is treated as outside.
            bool entityIsInsideTrigger = MovementTriggerDefinition.DeserializedTriggerArea.Contains(position) && this.CheckIfEntityIsAllowedToEnter(entity,position);
            bool entityWasInsideTrigger = EntitiesInTriggerArea.ContainsKey(entity);
            
            // Moves that neither start nor end inside the area are ignored.
            if(!entityIsInsideTrigger && !entityWasInsideTrigger) return;
            
            // With FireOnEachTile every step inside the area counts as a leave followed by an
            // enter, so the leave runs first and the remembered tile is replaced with the new one.
            if (MovementTriggerDefinition.FireOnEachTile)
            {
                if (entityWasInsideTrigger)
                {
                    this.EntityLeftTriggerTile(entity);
                }

                if (entityIsInsideTrigger)
                {
                    this.EntityEnteredTriggerTile(entity,position);
                }
            }
            else
            {
                // Otherwise only crossing the border fires; moving between two tiles of the area
                // keeps the first remembered tile.
                if (entityWasInsideTrigger && !entityIsInsideTrigger)
                {
                    this.EntityLeftTriggerTile(entity);
                }

                if (!entityWasInsideTrigger && entityIsInsideTrigger)
                {
                    this.EntityEnteredTriggerTile(entity,position);
                }
            }
        }
        /// <summary>
        /// This function returns true if the entity is allowed to enter the trigger area at the given position.
        /// </summary>
        /// <param name="entity">The entity that wants to enter the tile.</param>
        /// <param name="position">The position that the entity wants to enter.</param>
        /// <returns>true if the entity is allowed to enter</returns>
        protected virtual bool CheckIfEntityIsAllowedToEnter(Entity entity, IntVector2D position) => true;

        private void EntityEnteredTriggerTile(Entity entity, IntVector2D position)
        {
            // An entity rejected here is never recorded, so it also gets no leave event later.
            if (!CheckTeamConstraint(entity)) return;
            // Add throws on a duplicate key; the callers only reach this when the entity is not
            // yet recorded or was just removed.
            EntitiesInTriggerArea.Add(entity, position);
            if (AllowedToApplyOnEnterActivities())
            {
                Apply(MovementTriggerDefinition.OnEnterActivities, entity, position);
            }
        }

        private void EntityLeftTriggerTile(Entity entity)
        {
            // Unknown entities are ignored, so death, despawn and removal notices are safe to
            // repeat.
            if (!EntitiesInTriggerArea.TryGetValue(entity, out var rememberedPosition))
                return;
            // Removed before the activities run, so a one-shot removal triggered by them does not
            // see this entity again.
            EntitiesInTriggerArea.Remove(entity);
            if (AllowedToApplyOnLeaveActivities())
            {
                // Note: We have to use the remembered position here as the unit could have jumped around
                // - we want to execute the on leave activities relative to where the unit entered the trigger area.
                Apply(MovementTriggerDefinition.OnLeaveActivities, entity, rememberedPosition);
            }
        }

        protected virtual bool AllowedToApplyOnEnterActivities()
        {
            return IsOnEnterOnLeaveActive && ActivationConditionsFulfilled && !mIsSuspended;
        }

        protected virtual bool AllowedToApplyOnLeaveActivities()
        {
            return IsOnEnterOnLeaveActive && ActivationConditionsFulfilled && !mIsSuspended;
        }

        /// <summary>
        /// This function has to be called when an entity dies. 
        /// Implements behaviour that a died entity left the trigger tile.
        /// </summary>
        /// <param name="entity">The entity that died</param>
        public virtual void OnEntityDied(Entity entity)
        {
            // A death counts as a leave, so leave activities run at the remembered tile.
            EntityLeftTriggerTile(entity);
        }

        /// <summary>
        /// This function has to be called when an entity is despawned. 
        /// Implements behaviour that the entity left the trigger tile.
        /// </summary>
        /// <param name="entity">The entity that was despawned</param>
        public virtual void OnEntityDespawned(Entity entity)
        {
            EntityLeftTriggerTile(entity);
        }

        /// <summary>
        /// This function has to be called when the movement trigger is removed from the grid.
        /// </summary>
        public void OnMovementTriggerRemoved()
        {
            // Copied with ToList because each leave removes the entity from the dictionary during
            // the loop.
            foreach (var member in EntitiesInTriggerArea.Keys.ToList())
            {
                EntityLeftTriggerTile(member);
            }

            // Marks a one-shot trigger as finished so it is no longer shown.
            if (MovementTriggerDefinition.OneShotTrigger)
            {
                mOneShotToBeRemoved = true;
                UpdateVisualStatus();
            }
        }
    
        public void Update()
        {
            var logicChange = LogicUpdate();
            // Checked against the suspension state from before the change, because
            // SetSuspendedState stores the old value just before this runs.
            var resumeSuspendChange = mLastIsSuspended != mIsSuspended;
            VisualUpdateOnChange(logicChange, resumeSuspendChange);
        }

        void VisualUpdateOnChange(bool logicChange, bool resumeSuspendChange)
        {
            if (!logicChange && !resumeSuspendChange)
                return;

            // Visibility is only recomputed when the logic or the suspension state changed.
            UpdateVisualStatus();
        }
  
        void UpdateVisualStatus(bool forceUpdate = false)
        {
            var lastIsVisible = IsVisible;
            // Visible only when not suspended, enter/leave is active, the on-stay state is Active,
            // the conditions hold and no one-shot removal is pending.
            IsVisible = !IsSuspended && IsOnEnterOnLeaveActive && mOnStayTriggerState.Active &&
                        ActivationConditionsFulfilled && !mOneShotToBeRemoved;
            // forceUpdate publishes even if nothing changed, so the scene object matches the state
            // when the world is first created.
            if (lastIsVisible != IsVisible || forceUpdate)
            {
                PublishVisualUpdate(IsVisible);
            }
        }

        bool LogicUpdate()
        {
            // While suspended the state is frozen; the changes are made up on the next update
            // after resuming.
            if (mIsSuspended)
                return false;

            // Non-short-circuit | so the on-stay state is updated even when the enter/leave state
            // already changed.
            return ChangeEnterLeaveTriggerState(ActivationConditionsFulfilled)
                   | mOnStayTriggerState.ChangeStayTriggerState(ActivationConditionsFulfilled);
        }

        bool ChangeEnterLeaveTriggerState(bool newState)
        {
            // A resume also counts as a change, so entities already inside get their enter
            // activities again when the trigger comes back into effect.
            if (IsOnEnterOnLeaveActive == newState && mLastIsSuspended == mIsSuspended)
                return false;

            IsOnEnterOnLeaveActive = newState;
            mLastIsSuspended = mIsSuspended;
            ApplyTriggerActivitiesAfterStateChange();
            return true;
        }

        private void PublishVisualUpdate(bool isActive)
        {
            // Triggers without a linked scene object publish nothing.
            if (string.IsNullOrEmpty(MovementTriggerDefinition.GameObject))
            {
                return;
            }
            // Without a visualization factory, for example where nothing is drawn, no update is
            // sent.
            if (GameworldInstance.VisualizationItemFactory != null)
            {
                var visualizationItem = GameworldInstance.VisualizationItemFactory.CreateVisualGameObjectUpdate(
                    new IdentifiableGameObjectChange(MovementTriggerDefinition.GameObject,
                        isActive ? IdentifiableGameObjectChange.ChangeType.Enable : IdentifiableGameObjectChange.ChangeType.Disable));
                GameworldInstance.VisualizationPublisher.Publish(visualizationItem);
            }
        }

        protected virtual void ApplyTriggerActivitiesAfterStateChange()
        {
            // Copied with ToArray because the activities may change the dictionary, for example
            // through a one-shot removal.
            foreach (var entityInTriggerArea in EntitiesInTriggerArea.ToArray())
            {
                // Entities already inside get the enter activities when the trigger turns on and
                // the leave activities when it turns off, each at its remembered tile.
                Apply(
                    IsOnEnterOnLeaveActive
                        ? MovementTriggerDefinition.OnEnterActivities
                        : MovementTriggerDefinition.OnLeaveActivities, entityInTriggerArea.Key,
                    entityInTriggerArea.Value);
            }
        }

        protected void Apply(IEnumerable<ActivityRef> activityIds, Entity source, IntVector2D targetPosition)
        {
            // Materialized once so the sequence is not enumerated twice.
            var activityReferences = activityIds.ToArray();
            RunActivities(activityReferences, source, targetPosition);
            // An empty activity list does not use up a one-shot trigger.
            if (activityReferences.Any())
                RemoveTriggerIfTriggerIsOneShot();
        }

        /// <summary>
        /// This function is used to implement different behaviour in the different sim and offline movement trigger classes.
        /// </summary>
        /// <param name="entity">The entity that wants to enter the tile where this trigger belongs to.</param>
        /// <returns>true if the entity should have the allowance to enter the tile</returns>
        protected virtual bool CheckTeamConstraint(Entity entity)
        {
            return true;
        }

        /// <summary>
        /// Applies the trigger to the unit.
        /// </summary>
        /// <param name="activities">The activities that should be run.</param>
        /// <param name="entity">The entity that should given to the activity.</param>
        /// <param name="position">The position for the activity context.</param>
        protected virtual void RunActivities(IEnumerable<ActivityRef> activities, Entity entity, IntVector2D position)
        {
            foreach (ActivityRef activity in activities)
            {
                var context = new TriggerActivityContext(activity.NumberContextEntries, activity.StringContextEntries);
                GameworldInstance.ActivitySystem.TryRunActivity(activity.ActivityId, context, entity, position);
            }
        }

        /// <summary>
        /// Removes the trigger from the trigger system and the runtime grid when the trigger is a one shot trigger.
        /// </summary>
        protected void RemoveTriggerIfTriggerIsOneShot()
        {
            // Removing from both the tile controller and the trigger system stops further movement
            // events and turn-phase calls.
            if (!MovementTriggerDefinition.OneShotTrigger) return;
            GameworldInstance.TileTriggerController.RemoveTrigger(this);
            GameworldInstance.TriggerSystem.RemoveTrigger(this);
            mOneShotToBeRemoved = true;
            // Recomputes visibility, which is now false because the one-shot removal flag is set.
            UpdateVisualStatus(false);
        }

        /// <summary>
        /// This function applies the OnStay activities to the units inside the trigger area. 
        /// </summary>
        /// <param name="triggerParameters">The parameters for the trigger.</param>
        protected virtual void ApplyOnStayActivities(TriggerParameters triggerParameters)
        {
            if (MovementTriggerDefinition.OnStayActivities.Any())
            {
                // Only entities in the current group get on-stay activities; the list is copied
                // because the activities may change the dictionary.
                foreach (var entityInsideTrigger in EntitiesInTriggerArea.Where(kvp => triggerParameters.CurrentGroup.ContainsAotCompatible(kvp.Key)).Select(kvp => kvp.Key).ToList())
                {
                    // On-stay uses the entity's current grid tile, not the tile where it entered.
                    RunActivities(MovementTriggerDefinition.OnStayActivities, entityInsideTrigger,
                        entityInsideTrigger.GetAgentGridPosition());
                }

                // A one-shot trigger is used up when it has on-stay activities, even if no entity
                // in the current group was inside.
                RemoveTriggerIfTriggerIsOneShot();
            }
        }

        void SetSuspendedState(bool newSuspendedState)
        {
            // The old value is kept so Update can detect the suspend or resume change.
            mLastIsSuspended = mIsSuspended;
            mIsSuspended = newSuspendedState;
            if (newSuspendedState)
            {
                mOnStayTriggerState.SuspendOperation();
            }
            else
            {
                mOnStayTriggerState.ResumeOperation();
            }
        }

        public string Id => MovementTriggerDefinition.Id;

        public TriggerSnapshot GetSnapshot()
        {
            return new TriggerSnapshot
            {
                Id = Id,
                IsSuspended = mIsSuspended,
            };
        }

        public ITriggerDefinition Definition => MovementTriggerDefinition;

        public bool IsSuspendedOnStart
        {
            get { return MovementTriggerDefinition.SuspendedOnStart; }
        }

        public bool IsSuspended
        {
            get { return mIsSuspended; }
        }

        public IEnumerable<TurnPhase> TurnPhases
        {
            get { return mOnStayTriggerState.TurnPhases; }
        }

        public bool OneShot { get; set; }

        public void Consume(RuntimeTriggerContext context)
        {
            mOnStayTriggerState.Consume(context);
        }

        public void Reactivate()
        {
            mOnStayTriggerState.Reactivate();
        }

        public virtual bool CheckActivationConditions(RuntimeTriggerContext context)
        {
            // The on-stay part only fires while the simulation runs, at least one entity is inside
            // and the on-stay state is active.
            return GameworldInstance.Simulation.IsRunning &&
                   EntitiesInTriggerArea.Any() &&
                   mOnStayTriggerState.Active;
        }

        public void Deactivate()
        {
            mOnStayTriggerState.Deactivate();
        }

        public void SetScheduled()
        {
            mOnStayTriggerState.SetScheduled();
        }

        public bool Scheduled
        {
            get { return mOnStayTriggerState.Scheduled; }
        }

        public bool Active
        {
            get { return mOnStayTriggerState.Active; }
        }

        public bool Spent
        {
            get { return mOnStayTriggerState.Spent; }
        }

        public bool ToBeRemoved
        {
            get { return mOnStayTriggerState.ToBeRemoved; }
        }

        public void SuspendOperation()
        {
            SetSuspendedState(true);
            Update();
        }

        public void ResumeOperation()
        {
            SetSuspendedState(false);
            Update();
        }

        /// <summary>
        /// This function removes a position from the trigger area. This triggers a left event for the units which left the trigger area.
        /// </summary>
        /// <param name="position">The position to remove.</param>
        public void RemovePositionFromTriggerArea(IntVector2D position)
        {
            var newMovementTrigger = MovementTriggerDefinition as MovementTriggerDefinition;
            if (newMovementTrigger == null) return;
            if (!newMovementTrigger.DeserializedTriggerArea.Contains(position)) return;
            
            // Inform all entities which are in the trigger area that they left the trigger.
            // Use reverse iteration because `EntityLeftTriggerTile()` removes the entities from the collection
            // while we iterate through it
            foreach (var entityAndPosition in EntitiesInTriggerArea.Where(m => m.Value == position).Reverse())
            {
                EntityLeftTriggerTile(entityAndPosition.Key);
            }

            // The area is changed on the shared definition, so every user of that definition sees
            // the smaller area.
            newMovementTrigger.DeserializedTriggerArea = newMovementTrigger.DeserializedTriggerArea.Except(new List<IntVector2D> { position });
            // The serializable copy is rebuilt so it stays the same as the deserialized area.
            newMovementTrigger.TriggerArea = newMovementTrigger.DeserializedTriggerArea.Select(m => new SerializableIntVector2 { X = m.X, Y = m.Y }).ToArray();
        }

        public override string ToString()
        {
            return $"{GetType().Name}(Id: '{Id}')";
        }

        public void OnGameworldInstanceCreated()
        {
            // Forces a publish so the scene object starts in the right shown or hidden state.
            UpdateVisualStatus(true);
        }
    }
}
